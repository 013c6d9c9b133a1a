/*
 * Weapon item that adds a caliber to the shared fields.
 */
namespace Artemis.Common.DataModels.WeaponInformations;

public class Ammunition : WeaponItem
{
    public double Caliber { get; set; }
}
