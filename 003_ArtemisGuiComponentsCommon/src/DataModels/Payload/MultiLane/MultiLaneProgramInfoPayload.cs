/*
 * Collects program info payloads per integer key in a concurrent dictionary that starts empty.
 */
using System.Collections.Concurrent;
using Artemis.GuiComponents.Common.DataModels.Payload.ProgramInfo;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane
{
    public class MultiLaneProgramInfoPayload
    {
        /// <summary>
        /// Unlike the other multi-lane holders, this is a public field with an initializer, not a
        /// property.
        /// </summary>
        public ConcurrentDictionary<int, ProgramInfoPayload> ProgramInfoPayloads = new ConcurrentDictionary<int, ProgramInfoPayload>();
    }
}
