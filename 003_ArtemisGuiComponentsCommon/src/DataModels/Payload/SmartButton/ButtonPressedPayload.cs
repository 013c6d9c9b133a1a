/*
 * Reports which smart button position was pressed.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.SmartButton
{
    public class ButtonPressedPayload
    {
        public int ButtonPosition { get; set; }
    }
}
