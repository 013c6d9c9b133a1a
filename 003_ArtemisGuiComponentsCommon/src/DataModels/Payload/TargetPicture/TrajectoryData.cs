/*
 * A trajectory point in meters with a line colour string, which defaults to black.
 */
using Artemis.GuiComponents.Common.TypeDefinitions;

namespace Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture
{
    public class TrajectoryData
    {
        public double XinM { get; set; }
        public double YinM { get; set; }
        public string LineColor { get; set; } = TrajectoryColors.Black;
    }
}
