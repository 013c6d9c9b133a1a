/*
 * Contract for a busy indicator with a settable configuration and an on/off status, each with a
 * change event. StartBusyIndicator exists with and without a payload, and how start and stop
 * relate to BusyIndicatorStatus is left to implementations.
 */
using System;
using Telvedor.GuiComponents.Common.Payload.BaseFunctions;

namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IGuiBusyIndicatorHandler
{
    #region properties

    BusyIndicatorPayload BusyIndicatorPayload
    {
        get; set;
    }

    bool BusyIndicatorStatus
    {
        get; set;
    }
    #endregion

    #region events

    event EventHandler<BusyIndicatorPayload> BusyIndicatorPayloadChanged;

    event EventHandler<bool> BusyIndicatorStatusChanged;
    #endregion

    #region methods
    public void StartBusyIndicator();

    public void StartBusyIndicator(BusyIndicatorPayload config);

    public void StopBusyIndicator();

    public void SetBusyIndicatorStatus(bool status);

    #endregion
}
