/*
 * Setting for how many groups the groups-progress display shows.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.GroupsProgress
{
    public class GroupsProgressSettingsPayload
    {
        public int NumberOfDisplayedGroups { get; set; }
    }
}
