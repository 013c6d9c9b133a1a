/*
 * Pairs an integer command with optional trajectory data.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture
{
    public class TrajectoryPayload
    {
        public int Command { get; set; }
        public TrajectoryData? TrajectoryData { get; set; }
    }
}
