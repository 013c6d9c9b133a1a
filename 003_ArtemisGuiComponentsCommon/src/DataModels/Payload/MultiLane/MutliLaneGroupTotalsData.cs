/*
 * Groups lists of TotalDataDescriptor under integer keys, so one key can hold several descriptors.
 */
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane {
    public class MutliLaneGroupTotalsData {
        /// <summary>
        /// The dictionary is thread-safe, but each inner List is not, so concurrent edits to one
        /// list need their own locking.
        /// </summary>
        public ConcurrentDictionary<int, List<TotalDataDescriptor>> GroupTotalDatas { get; set; } = new();
    }
}
