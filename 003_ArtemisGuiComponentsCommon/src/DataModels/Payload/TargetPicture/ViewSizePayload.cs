/*
 * Width and height of a view as doubles.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture
{
    public class ViewSizePayload
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
