/*
 * Follows a controller's view data through a service communicator: Connect initializes a client
 * library with the communicator, subscribes to the view data feed and raises
 * ControllerViewDataChanged with each new state's data. Connect has to run before any event can
 * fire, and Connected reports the communicator's own state.
 */
using System;
using Hephaistos.Common.HephaistosControllerServiceInteractionLibrary;
using Hephaistos.Common.Models;
using ServiceInteractions.Domain.Communicator;

namespace Hephaistos.Controller
{
    public class SimpleHephaistosViewDataMqttClient : IDisposable
    {
        public event EventHandler<string> ControllerViewDataChanged;

        private readonly IServiceClientCommunicator _clientCommunicator;
        private readonly HephaistosControllerClientLibrary _hephaistosClientLibrary;
        public bool Connected => _clientCommunicator.Connected;

        public SimpleHephaistosViewDataMqttClient(IServiceClientCommunicator clientCommunicator)
        {
            _clientCommunicator = clientCommunicator;
            _hephaistosClientLibrary = new HephaistosControllerClientLibrary();
        }

        public void Connect()
        {
            _hephaistosClientLibrary.InitializeWithCommunicator(_clientCommunicator);
            _hephaistosClientLibrary.SubscribeToViewData();

            _hephaistosClientLibrary.ViewData.StateChanged += (sender, e) =>
            {
                // Only the Data string of the state is passed on, with this client as sender.
                ControllerViewDataChanged?.Invoke(this, e.State.Data);
            };
        }

        public void Dispose()
        {
            // Clears all subscribers of ControllerViewDataChanged.
            ControllerViewDataChanged = null;
        }
    }
}
