/*
 * Carries the barcode string for a barcode login; it is empty by default.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.Login
{

    public class BarcodeLoginPayload
    {
        public string BarcodeString { get; set; } = string.Empty;
    }
}
