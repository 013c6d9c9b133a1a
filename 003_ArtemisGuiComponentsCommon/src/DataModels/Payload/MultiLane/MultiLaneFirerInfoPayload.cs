/*
 * Collects firer info payloads in a concurrent dictionary keyed by an integer, so several threads
 * can add or replace entries safely.
 */
using System.Collections.Concurrent;
using Artemis.GuiComponents.Common.DataModels.Payload.FirerInfo;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane
{
    public class MultiLaneFirerInfoPayload
    {
        public ConcurrentDictionary<int, FirerInfoPayload> FirerInfoPayloads { get; set; } = new ConcurrentDictionary<int, FirerInfoPayload>();
    }
}
