/*
 * Flags for the running-target view: whether speed is fast, and whether the speed selector,
 * running time and start button are shown.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.RunningTarget
{
    public class EnabledElementsPayload
    {
        public bool SpeedIsFast { get; set; }
        public bool SpeedSelector { get; set; }
        public bool RunningTime { get; set; }
        public bool StartButton { get; set; }
    }
}
