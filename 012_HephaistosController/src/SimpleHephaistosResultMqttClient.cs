/*
 * Wraps a service communicator to follow a controller's result data and processed-event feed and
 * to send events to it. Connect must be called before use: it initializes the client library with
 * the communicator, subscribes to both feeds and forwards their updates as ControllerDataChanged
 * and ControllerEventProcessed. The latest result is kept in CurrentExerciseData. SendEvent hands
 * one event to the library as a single-item action list.
 */
using System;
using System.Collections.Generic;
using Hephaistos.Common.HephaistosControllerServiceInteractionLibrary;
using Hephaistos.Common.Models;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

namespace Hephaistos.Controller
{
    public class SimpleHephaistosResultMqttClient : IDisposable
    {
        public event EventHandler<string> ControllerDataChanged;
        public event EventHandler<HephaistosControllerEventProcessed> ControllerEventProcessed;

        private readonly IServiceClientCommunicator _clientCommunicator;
        private readonly HephaistosControllerClientLibrary _hephaistosClientLibrary;

        /// <summary>
        /// Updated only after ControllerDataChanged handlers ran, so a handler reading it still
        /// sees the previous value.
        /// </summary>
        public string CurrentExerciseData { get; set; }
        public bool Connected => _clientCommunicator.Connected;

        public SimpleHephaistosResultMqttClient(IServiceClientCommunicator clientCommunicator)
        {
            _clientCommunicator = clientCommunicator;
            _hephaistosClientLibrary = new HephaistosControllerClientLibrary();
        }

        public void Connect()
        {
            _hephaistosClientLibrary.InitializeWithCommunicator(_clientCommunicator);
            _hephaistosClientLibrary.SubscribeToResultData();
            _hephaistosClientLibrary.SubscribeToEventProcessedFeed();

            _hephaistosClientLibrary.ResultData.StateChanged += (sender, e) =>
            {
                // Only the Data string of the new state is passed on, with this client as sender.
                ControllerDataChanged?.Invoke(this,e.State.Data);
                CurrentExerciseData = e.State.Data;
            };

            _hephaistosClientLibrary.EventProcessed.EventRaised += (sender, e) =>
            {
                // Subscribers get just the EventResult of each processed event, not the whole feed
                // item.
                ControllerEventProcessed?.Invoke(this, e.Event.EventResult);
            };
        }

        public void SendEvent(HephaistosEvent e)
        {
            // Each call passes a new list holding only this event.
            _hephaistosClientLibrary.ProcessEvent.SetActionList(new List<ServiceActionContract<HephaistosEventContract>>()
            {
                new ServiceActionContract<HephaistosEventContract>()
                {
                    Properties = new HephaistosEventContract() { Event = e}
                }
            });
        }

        public void Dispose()
        {
            ControllerDataChanged = null;
        }
    }
}
