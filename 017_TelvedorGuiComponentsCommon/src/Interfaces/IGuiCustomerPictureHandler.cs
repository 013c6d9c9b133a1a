/*
 * Contract for two picture payloads, customer picture and target picture background, each settable
 * and paired with a change event and a Send method. The interface does not say whether setting or
 * sending raises the event.
 */
using System;
using Telvedor.GuiComponents.Common.Payload.BaseFunctions;

namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IGuiCustomerPictureHandler
{
    public CustomerPicturePayload CustomerPicturePayload
    {
        get; set;
    }

    public TargetPictureBackgroundPayload TargetPictureBackgroundPayload
    {
        get; set;
    }

    event EventHandler<CustomerPicturePayload> CustomerPicturePayloadChanged;

    event EventHandler<TargetPictureBackgroundPayload> TargetPictureBackgroundPayloadChanged;

    void SendCustomerPicture(CustomerPicturePayload customerPicture);

    void SendTargetPictureBackground(TargetPictureBackgroundPayload targetPictureBackground);
}
