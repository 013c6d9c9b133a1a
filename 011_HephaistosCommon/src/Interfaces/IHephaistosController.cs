/*
 * Contract for a controller: callers enqueue events and set a filter. The controller reports fired
 * events, processed results, errors and data or view data changes through events, and exposes its
 * latest data as strings.
 */
using Hephaistos.Common.Models;

namespace Hephaistos.Common.Interfaces;

public interface IHephaistosController
{
    string ControllerId { get; }
    string CurrentControllerData { get; }
    string CurrentControllerViewData { get; }
    event EventHandler<HephaistosEvent>? ControllerEventFired;
    event EventHandler<HephaistosControllerEventProcessed>? ControllerEventProcessed;
    event EventHandler<HephaistosError>? ControllerErrorFired;
    event EventHandler<string>? ControllerDataChanged;
    event EventHandler<string>? ControllerViewDataChanged;
    void EnqueueEvent(HephaistosEvent controllerEvent);
    void SetControllerFilter(string filter);
}
