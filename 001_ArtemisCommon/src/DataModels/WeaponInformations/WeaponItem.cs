/*
 * Shared base for weapon parts, carrying id, name, short name and description.
 */
namespace Artemis.Common.DataModels.WeaponInformations;

public class WeaponItem
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string ShortName { get; set; }
    public string Description { get; set; }
}
