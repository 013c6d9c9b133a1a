/*
 * Extends the base score box with optional group progress and a list of per-group totals.
 */
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;
using Artemis.GuiComponents.Common.DataModels.Payload.ShotList;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox.GroupCollection
{
    public class GroupCollectionScoreBoxPayload : BaseScoreBoxPayload
    {
        public GroupsProgressData? GroupsProgress { get; set; }
        public List<TotalDataDescriptor>? GroupsTotalData { get; set; }
    }
}
