/*
 * Contract for popup messages: a get-only current PopupMessagePayload, an event for its changes,
 * and PopupMessageAcknowledged, which takes a PopupAcknowledge value.
 */
using System;
using Telvedor.GuiComponents.Common.Payload.BaseFunctions;
using Telvedor.GuiComponents.Common.Types;

namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IGuiBasePopupMessageHandler
{
    #region properties

    PopupMessagePayload PopupMessagePayload { get;}

    #endregion
    #region events

    event EventHandler<PopupMessagePayload> PopupMessagePayloadChanged;

    #endregion
    #region methods

    void PopupMessageAcknowledged(PopupAcknowledge acknowledge);

    #endregion
}
