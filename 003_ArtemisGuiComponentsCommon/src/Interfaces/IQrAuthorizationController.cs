/*
 * Handles QR-based device sign-in. It generates a sign-in QR code, either alone or with a user
 * code, reports tokens or errors through events, cancels polling, and sets the access and refresh
 * tokens for passwordless login.
 */
using System;
using Artemis.GuiComponents.Common.DataModels;
using Artemis.GuiComponents.Common.DataModels.Payload;
using Artemis.GuiComponents.Common.DataModels.Payload.QrAuthorization;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IQrAuthorizationController
    {
        // Events
        event EventHandler<AuthorizationPayload> AuthorizationTokenReceived;

        event EventHandler<AuthorizationError> AuthorizationErrorReceived;

        // Methods
        string GenerateDeviceSignInQrCode();

        QrCodeWithUserCode GenerateDeviceSignInQrCodeWithUserCode();

        void CancelPolling();

        void SetTokensForPasswordlessLogin(string accessToken, string refreshToken);
    }
}
