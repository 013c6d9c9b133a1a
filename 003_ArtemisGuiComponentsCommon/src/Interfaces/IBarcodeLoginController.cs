/*
 * Exposes an event that delivers barcode login data as a BarcodeLoginPayload.
 */
using System;
using Artemis.GuiComponents.Common.DataModels.Payload.Login;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IBarcodeLoginController
    {
        // Events
        event EventHandler<BarcodeLoginPayload> BarcodeLoginChanged;
    }
}
