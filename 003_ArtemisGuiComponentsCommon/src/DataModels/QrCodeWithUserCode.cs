/*
 * A QR code and its user code, with a login timeout that defaults to 300 seconds, five minutes.
 */
namespace Artemis.GuiComponents.Common.DataModels
{
    public class QrCodeWithUserCode
    {
        public string QrCode { get; set; } = string.Empty;
        public string UserCode { get; set; } = string.Empty;
        public int QrLoginTimeoutInSec { get; set; } = 300;
    }
}
