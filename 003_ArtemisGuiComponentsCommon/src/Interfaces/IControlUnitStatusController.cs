/*
 * Holds the current control unit status payload, and StatusChanged carries each new payload to
 * listeners.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.ControlUnitStatus;
using System;

namespace Artemis.GuiComponents.Common.Interfaces;

public interface IControlUnitStatusController
{
    // Events
    event EventHandler<ControlUnitStatusPayload> StatusChanged;

    // Properties
    ControlUnitStatusPayload ControlUnitStatus { get; }
}
