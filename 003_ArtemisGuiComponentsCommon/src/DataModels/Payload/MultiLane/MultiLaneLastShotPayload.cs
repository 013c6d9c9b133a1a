/*
 * Collects last-shot payloads in a concurrent dictionary keyed by an integer, so entries can be
 * updated from several threads.
 */
using System.Collections.Concurrent;
using Artemis.GuiComponents.Common.DataModels.Payload.LastShot;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane
{
    public class MultiLaneLastShotPayload
    {
        public ConcurrentDictionary<int, LastShotPayload> LastShotPayloads { get; set; } =
            new ConcurrentDictionary<int, LastShotPayload>();
    }
}
