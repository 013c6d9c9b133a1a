/*
 * Holds group progress data per integer key in a concurrent dictionary, next to a count of
 * displayed groups.
 */
using System.Collections.Concurrent;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane
{
    public class MultiLaneGroupProgressData
    {
        /// <summary>
        /// A public field rather than a property; it starts at 6.
        /// </summary>
        public int NumberOfDisplayedGroups = 6;

        public ConcurrentDictionary<int, GroupsProgressData> GroupsProgressDatas { get; set; } =
            new ConcurrentDictionary<int, GroupsProgressData>();
    }
}
