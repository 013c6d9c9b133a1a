/*
 * Sends one changed SVG layer for the target picture at the given index.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.MultiLane.View;

namespace Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture
{
    public class MultiTargetPictureLayerUpdatePayload
    {
        public int Index { get; set; }
        public SvgLayerPayload? ChangedLayer { get; set; }
    }
}
