/*
 * Groups TotalsPayload objects under integer keys in a thread-safe dictionary.
 */
using System.Collections.Concurrent;
using Artemis.GuiComponents.Common.DataModels.Payload.Totals;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane {
    public class MultiLaneTotalsPayload {
        /// <summary>
        /// For a key already present, the indexer overwrites the stored value, while TryAdd leaves
        /// it and returns false.
        /// </summary>
        public ConcurrentDictionary<int, TotalsPayload> TotalsPayloads { get; set; } = new();
    }
}
