/*
 * Stands in for a controller that runs elsewhere and is reached through a service client
 * communicator. Events are sent out by replacing the client library's process-event action list.
 * Subscribed feeds are raised again as this object's controller events, with this object as
 * sender. The id can change only before connecting, so callers set the filter or call
 * ConnectToControllerWithId first and then subscribe to the feeds they need.
 */
using Hephaistos.Common.HephaistosControllerServiceInteractionLibrary;
using Hephaistos.Common.Interfaces;
using Hephaistos.Common.Models;
using Serilog;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using System;
using System.Collections.Generic;

namespace Hephaistos.Controller
{
    public class HephaistosControllerMqttClient : IHephaistosController, IDisposable
    {
        public event EventHandler<HephaistosEvent> ControllerEventFired;
        public event EventHandler<HephaistosError> ControllerErrorFired;
        public event EventHandler<string> ControllerDataChanged;
        public event EventHandler<string> ControllerViewDataChanged;
        public event EventHandler<HephaistosControllerEventProcessed> ControllerEventProcessed;
        /// <summary>
        /// Reflects the communicator's state, not the _isConnected flag set by ConnectToController.
        /// </summary>
        public bool Connected { get => _clientCommunicator?.Connected ?? false; }
        public string ControllerId { get; private set; } = string.Empty;
        public string CurrentControllerData { get; protected set; } = string.Empty;
        public string CurrentControllerViewData { get; protected set; } = string.Empty;
        HephaistosControllerClientLibrary _hephaistosClientLibrary;
        IServiceClientCommunicator _clientCommunicator;
        /// <summary>
        /// Set once the library is initialized; it blocks later id changes and a second
        /// initialization.
        /// </summary>
        bool _isConnected = false;

        public HephaistosControllerMqttClient(IServiceClientCommunicator clientCommunicator)
        {
            _clientCommunicator = clientCommunicator;
            _hephaistosClientLibrary = new HephaistosControllerClientLibrary();
        }

        public void SetControllerFilter(string controllerFilter)
        {
            // After connecting, the id is frozen and the call is only logged. Before that, the
            // part before the first slash is kept: from an empty id, filter "Left" gives "/Left".
            if (_isConnected)
            {
                Log.Error("{Class} Allready Connected, can not change {ControllerId}", this.GetType().Name, ControllerId);
                return;
            }
            var split = ControllerId.Split('/');
            this.ControllerId = split[0] +"/" + controllerFilter;
        }

        public void ConnectToController()
        {
            // The library is initialized with the communicator only once.
            if (_isConnected)
            {
                return;
            }
            _hephaistosClientLibrary.InitializeWithCommunicator(_clientCommunicator);
            _isConnected = true;
        }

        public void SubscribeToEventFeed()
        {
            // Returns early when the library already reports this feed as connected; otherwise it
            // subscribes and adds a handler that raises the feed's event again.
            if (_hephaistosClientLibrary.EventFeedConnected)
            {
                return;
            }
            _hephaistosClientLibrary.SubscribeToEventFeed();
            _hephaistosClientLibrary.EventFired.EventRaised += (sender, e) =>
            {
                ControllerEventFired?.Invoke(this, e.Event.Event);
            };
        }

        public void SubscribeToErrorFeed()
        {
            if (_hephaistosClientLibrary.ErrorFeedConnected)
            {
                return;
            }
            _hephaistosClientLibrary.SubscribeToErrorFeed();
            _hephaistosClientLibrary.ErrorFired.EventRaised += (sender, e) =>
            {
                ControllerErrorFired?.Invoke(this, e.Event.Error);
            };
        }

        public void SubscribeToEventProcessedFeed()
        {
            if (_hephaistosClientLibrary.EventProcessedFeedConnected)
            {
                return;
            }
            _hephaistosClientLibrary.SubscribeToEventProcessedFeed();
            _hephaistosClientLibrary.EventProcessed.EventRaised += (sender, e) =>
            {
                ControllerEventProcessed?.Invoke(this, e.Event.EventResult);
            };
        }

        public void SubscribeToResultData()
        {
            if (_hephaistosClientLibrary.ResultDataConnected)
            {
                return;
            }
            // For this feed and for view data, the handler is attached before subscribing, and the
            // data is stored before its change event is raised.
            _hephaistosClientLibrary.ResultData.StateChanged += (sender, e) =>
            {
                CurrentControllerData = e.State.Data;
                ControllerDataChanged?.Invoke(this, e.State.Data);
            };
            _hephaistosClientLibrary.SubscribeToResultData();
        }

        public void SubscribeToViewData()
        {
            if (_hephaistosClientLibrary.ViewDataConnected)
            {
                return;
            }
            _hephaistosClientLibrary.ViewData.StateChanged += (sender, e) =>
            {
                CurrentControllerViewData = e.State.Data;
                ControllerViewDataChanged?.Invoke(this, e.State.Data);
            };
            _hephaistosClientLibrary.SubscribeToViewData();
        }

        public void ConnectToControllerWithId(string controllerId)
        {
            // Calling again with the same id is allowed and changes nothing, because
            // ConnectToController returns early; a different id after connecting is only logged.
            if (_isConnected && !controllerId.Equals(ControllerId))
            {
                Log.Error("{Class} Allready Connected to a different controllerId: {ConntrollerId}", this.GetType().Name, ControllerId);
                return;
            }
            ControllerId = controllerId;
            ConnectToController();
        }

        public void EnqueueEvent(HephaistosEvent controllerEvent)
        {
            // There is no local queue: each call replaces the remote action list with a single
            // immediate action that carries the event.
            _hephaistosClientLibrary.ProcessEvent.SetActionList(
                new List<ServiceActionContract<HephaistosEventContract>>()
                {
                    new ServiceActionContract<HephaistosEventContract>()
                    {
                        Mode = TimedMode.Immediate,
                        Properties = new HephaistosEventContract()
                        {
                            Event = controllerEvent
                        },
                    },
                }
            );
        }

        public void Dispose()
        {
            // Clearing the delegates detaches every subscriber at once; the library handlers added
            // by the subscribe methods stay attached but reach no listeners.
            ControllerEventFired = null;
            ControllerErrorFired = null;
            ControllerDataChanged = null;
            ControllerViewDataChanged = null;
            ControllerEventProcessed = null;
        }
    }
}
