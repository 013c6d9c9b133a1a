/*
 * Connects to one MQTT service interaction through the Hephaistos controller client library. The
 * constructor parses the parameter JSON, builds a communicator for the component type and
 * positioning, and hands it to the library. Each Subscribe method asks the library for one feed
 * and relays its updates as this object's events, caching data first; SendHephaistosEvent pushes
 * an immediate action carrying the event. Disposing releases the communicator.
 */
using RangeDevices.Common.Models;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using ServiceInteractions.Domain.Communicator;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Framework.Json.SystemText;
using Hephaistos.Common.Models;
using Hephaistos.Common.HephaistosControllerServiceInteractionLibrary;
using ServiceInteractions.Domain.Communicator.Mqtt;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

namespace Hephaistos.ActiveConnection.MqttServiceInteraction
{
    public class ActiveConnectionMqttKanopus : IActiveConnection
    {
		private readonly IKanopusNorroZaClient _kanopusNorroZaClient;
        private readonly MQTTServiceInteractionParameters _mqttServiceInteractionParameters;
        private readonly IServiceClientCommunicator _serviceCommunicator;

        public event EventHandler<string> ViewDataChanged;
        public event EventHandler<string> ResultDataChanged;
        public event EventHandler<ConnectionState> ConnectionStateChanged;
        public event EventHandler<HephaistosEvent> EventFired;

        public string CurrentViewData { get; private set; } = string.Empty;
        public string CurrentResultData { get; private set; } = string.Empty;

        private readonly HephaistosControllerClientLibrary _hephaistosClientLibrary = new HephaistosControllerClientLibrary();

        public ActiveConnectionMqttKanopus(IKanopusNorroZaClient kanopusMessagingClient, string activeConnectionParameters)
        {
            _kanopusNorroZaClient = kanopusMessagingClient;
            // Properties missing from the JSON keep their initializers, so ComponentType falls
            // back to exercise.
            _mqttServiceInteractionParameters = JsonSerializer.Deserialize<MQTTServiceInteractionParameters>(activeConnectionParameters, SystemTextOptions.Options);
             // A missing Positioning falls back to SingletonPositioning.
             _serviceCommunicator = new MqttExplicitSubscriptionClientCommunicator(
                _kanopusNorroZaClient,
                _mqttServiceInteractionParameters.ComponentType,
                (ServiceInteractions.Domain.IPositioning)_mqttServiceInteractionParameters.Positioning ?? new SingletonPositioning());
            // Done in the constructor, so the library is ready before any Subscribe or Send call.
            _hephaistosClientLibrary.InitializeWithCommunicator(_serviceCommunicator);
        }

        public void SendHephaistosEvent(HephaistosEvent eventData)
        {
            // Sends the event as a one-entry action list in Immediate mode, with the event wrapped
            // in a HephaistosEventContract.
            _hephaistosClientLibrary.ProcessEvent.SetActionList(new System.Collections.Generic.List<ServiceActionContract<HephaistosEventContract>>() {
                new ServiceActionContract<HephaistosEventContract>()
                {
                    Mode = TimedMode.Immediate,
                    Properties = new HephaistosEventContract
                    {
                        Event = eventData
                    }
                }
            });
        }

        public void SubscribeToEventFeed()
        {
            _hephaistosClientLibrary.SubscribeToEventFeed();
            // Each call attaches another handler, so subscribing twice would relay every event
            // twice; the handler unwraps the contract to the bare event.
            _hephaistosClientLibrary.EventFired.EventRaised += (o, e) =>
            {
                EventFired?.Invoke(this, e.Event.Event);
            };
        }

        public void SubscribeToResultData()
        {
            _hephaistosClientLibrary.SubscribeToResultData();
            _hephaistosClientLibrary.ResultData.StateChanged += (o, e) =>
            {
                // Cached before raising, so CurrentResultData already matches the value handlers
                // receive.
                CurrentResultData = e.State.Data;
                ResultDataChanged?.Invoke(this, e.State.Data);
            };
        }

        public void SubscribeToViewData()
        {
            _hephaistosClientLibrary.SubscribeToViewData();
            _hephaistosClientLibrary.ViewData.StateChanged += (o, e) =>
            {
                // Same cache-then-raise order for view data.
                CurrentViewData = e.State.Data;
                ViewDataChanged?.Invoke(this, e.State.Data);
            };
        }

        public void Dispose()
        {
            // Only the communicator is released; handlers attached to the library stay in place.
            _serviceCommunicator.Dispose();
        }
    }
}
