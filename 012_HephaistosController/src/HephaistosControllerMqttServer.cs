/*
 * Publishes a local controller through a service server communicator. The server library starts
 * with the controller's current data and view data as its initial state. Incoming process-event
 * action lists are fed into the controller's queue. The controller's events, processed results,
 * errors, data and view data go out on the library's matching feeds, stamped with the current
 * time.
 */
using Hephaistos.Common.HephaistosControllerServiceInteractionLibrary;
using Hephaistos.Common.Interfaces;
using Hephaistos.Common.Models;
using Serilog;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using System;

namespace Hephaistos.Controller
{
    public class HephaistosControllerMqttServer
    {
        public HephaistosControllerMqttServer(IServiceServerCommunicator serviceServerCommunicator, IHephaistosController controller) 
        {
            // The library is held only in this constructor's local variable; the handlers below
            // capture it, so it stays reachable while the controller keeps those handlers.
            HephaistosControllerServerLibrary hephaistosServerLibrary = new HephaistosControllerServerLibrary();
            hephaistosServerLibrary.InitializeWithCommunicator(serviceServerCommunicator, controller.CurrentControllerData, controller.CurrentControllerViewData);
            hephaistosServerLibrary.ProcessEvent.ActionListChanged += (sender, e) =>
            {
                // Only the first action of a changed list is used, and an empty list is ignored.
                if (e.Count > 0)
                {
                    controller.EnqueueEvent(e[0].Properties.Event);
                }
            };

            controller.ControllerEventFired += async (sender, e) =>
            {
                await hephaistosServerLibrary.EventFired.FireEventAsync(
                    new HephaistosEventContract() { Event = e },
                    DateTimeOffset.Now
                );
            };

            controller.ControllerEventProcessed += async (sender, e) =>
            {
                await hephaistosServerLibrary.EventProcessed.FireEventAsync(
                    new HephaistosEventProcessedContract() { EventResult = e },
                    DateTimeOffset.Now
                );
            };

            controller.ControllerErrorFired += async (sender, e) =>
            {
                await hephaistosServerLibrary.ErrorFired.FireEventAsync(
                    new HephaistosErrorContract() { Error = e },
                    DateTimeOffset.Now
                );
            };

            // Data and view data are published as state; events, processed results and errors are
            // fired as events.
            controller.ControllerDataChanged += async (sender, e) =>
            {
                await hephaistosServerLibrary.ResultData.SetStateAsync(
                    new DataContract() { Data = e },
                    DateTimeOffset.Now
                );
            };

            controller.ControllerViewDataChanged += async (sender, e) =>
            {
                await hephaistosServerLibrary.ViewData.SetStateAsync(
                    new DataContract() { Data = e },
                    DateTimeOffset.Now
                );
            };
        }
    }
}
