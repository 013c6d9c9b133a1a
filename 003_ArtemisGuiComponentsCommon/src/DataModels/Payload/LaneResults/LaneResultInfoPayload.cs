/*
 * Ties a lane number to the face descriptor that holds that lane's result view.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.Face;

namespace Artemis.GuiComponents.Common.DataModels.Payload.LaneResults
{
    public class LaneResultInfoPayload
    {
        public int Lane { get; set; }
        
        public FaceDescriptor FaceDescriptor { get; set; }
    }
}
