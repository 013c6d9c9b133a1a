/*
 * Login screen options: the screen itself and guest, PIN and QR logins all default to enabled,
 * while remote-controlled login defaults to off.
 */
namespace Artemis.GuiComponents.Common.TypeDefinitions
{
    public class LoginConfiguration
    {
        public bool LoginScreenEnabled { get; set; } = true;

        public bool LoginAsGuestAllowed { get; set; } = true;

        public bool LoginWithPinAllowed { get; set; } = true;

        public bool LoginWithQrCodeAllowed { get; set; } = true;

        public bool LoginRemoteControlled { get; set; }
    }
}
