/*
 * Reports which button was pressed by its integer index.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.ExerciseLiveControl
{
    public class ButtonPressedPayload
    {
        public int Index { get; set; }
    }
}
