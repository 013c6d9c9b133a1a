/*
 * Pairs a device index with a list of SVG layer payloads.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane.View {
    public class LaneDataPayload {
        public int DeviceIndex { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<SvgLayerPayload> SvgLayerPayloads { get; set; }
    }
}
