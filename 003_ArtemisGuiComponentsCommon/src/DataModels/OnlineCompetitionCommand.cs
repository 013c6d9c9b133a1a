/*
 * A command button that also carries an optional identifier string.
 */
namespace Artemis.GuiComponents.Common.DataModels
{
    public class OnlineCompetitionCommand: CommandButtonModelAbstract
    {
        public string? Id { get; set; }
    }
}
