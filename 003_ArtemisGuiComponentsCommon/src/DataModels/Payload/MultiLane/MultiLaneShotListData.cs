/*
 * Groups ShotListData objects under integer keys in one container.
 */
using System.Collections.Concurrent;
using Artemis.GuiComponents.Common.DataModels.Payload.ShotList;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane {
    public class MultiLaneShotListData {
        /// <summary>
        /// A concurrent dictionary, so several threads can add or read entries without extra
        /// locking; it starts empty.
        /// </summary>
        public ConcurrentDictionary<int, ShotListData> ShotListDatas { get; set; } = new();
    }
}
