/*
 * Groups ShotListPayload objects under integer keys, with the same shape as MultiLaneShotListData.
 */
using System.Collections.Concurrent;
using Artemis.GuiComponents.Common.DataModels.Payload.ShotList;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane {
    public class MultiLaneShotListPayload {
        /// <summary>
        /// Initialized empty, so callers can add entries without creating the dictionary first.
        /// </summary>
        public ConcurrentDictionary<int, ShotListPayload> ShotListPayloads { get; set; } = new();
    }
}
