/*
 * Names one changed SVG layer and the device index it belongs to.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane.View {
    public class MultiLaneLayerUpdatePayload {
        public int DeviceIndex { get; set; }
        public SvgLayerPayload ChangedLayer { get; set; }
    }
}
