/*
 * A live-control button defined only by its icon type. NotVisible is the zero value, so a new
 * ButtonDefinition starts as NotVisible.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.ExerciseLiveControl
{
    public enum ButtonIconTypeEnum  {
        NotVisible,
        Start,
        Abort,
        Pause,
        Continue
    }

    public class ButtonDefinition
    {
        public ButtonIconTypeEnum Type { get; set; }
    }
}
