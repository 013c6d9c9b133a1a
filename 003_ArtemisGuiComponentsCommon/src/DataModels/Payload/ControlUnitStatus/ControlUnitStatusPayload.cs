/*
 * Control unit status as two strings: display text and image data.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.ControlUnitStatus
{
    public class ControlUnitStatusPayload
    {
        public string StatusText { get; set; }

        public string StatusImageData { get; set; }
    }
}
