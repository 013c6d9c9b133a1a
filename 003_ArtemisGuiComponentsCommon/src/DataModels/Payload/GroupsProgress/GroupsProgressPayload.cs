/*
 * Carries totals for each group; the list has no default and starts null.
 */
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.DataModels.Payload.GroupsProgress
{
    public class GroupsProgressPayload
    {
        public List<TotalDataDescriptor> GroupsTotalData { get; set; }
    }
}
