/*
 * SVG markup for one layer together with that layer's index.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane.View;

public class SvgLayerPayload
{
    public string SvgData { get; set; }
    public int LayerIndex { get; set; }
}
