/*
 * Carries SvgPayload objects in a plain ordered list rather than a keyed dictionary.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.SvgComponent;
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane {
    public class MultiLaneSvgPayload {
        /// <summary>
        /// Unlike the concurrent dictionaries in the other payloads here, List is not safe for
        /// concurrent writes.
        /// </summary>
        public List<SvgPayload> SvgPayloads { get; set; } = new();
    }
}
