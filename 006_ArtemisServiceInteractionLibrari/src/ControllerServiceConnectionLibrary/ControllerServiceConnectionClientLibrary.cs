using System;
using Artemis.ServiceInteractionLibraries.ControllerServiceConnectionLibrary;
using ServiceInteractions.Domain.ServiceTypes.Client;
using ServiceInteractions.Domain.Communicator;

namespace Artemis.ServiceInteractionLibraries.ControllerServiceConnectionLibrary
{
    /// <summary>
    /// Client library for ControllerServiceConnection implementation.
    /// Exposes service objects for frontend testability.
    /// </summary>
    public class ControllerServiceConnectionClientLibrary
    {
        /// <summary>
        /// Server startup information state.
        /// </summary>
        public ClientServiceState<StartupInformationContract> StartupInformation = new ClientServiceState<StartupInformationContract>(ControllerServiceConnectionNaming.LibraryName, ControllerServiceConnectionNaming.Objects.StartupInformation);

        /// <summary>
        /// Connection status settings state.
        /// </summary>
        public ClientServiceSettings<ConnectionStatusSettingsContract> ConnectionStatus = new ClientServiceSettings<ConnectionStatusSettingsContract>(ControllerServiceConnectionNaming.LibraryName, ControllerServiceConnectionNaming.Objects.ConnectionStatusSettings);

        /// <summary>
        /// Initializes all service objects with the communicator.
        /// </summary>
        /// <param name="communicator">The service client communicator.</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Settings come before state here, the same order the server uses when it initializes.
            ConnectionStatus.Initialize(communicator);
            // Both objects receive their values from the server's initial contracts.
            StartupInformation.Initialize(communicator);
        }
    }

    /// <summary>
    /// Contract for server startup information state.
    /// </summary>
    public class StartupInformationContract
    {
        /// <summary>
        /// Connection established flag.
        /// </summary>
        public bool ConnectionEstablished { get; set; }

        /// <summary>
        /// Start timestamp for sorting.
        /// Generated when the contract is constructed.
        /// </summary>
        public DateTimeOffset StartTime { get; set; } = DateTimeOffset.Now;
    }

    /// <summary>
    /// Contract for connection status settings.
    /// </summary>
    public class ConnectionStatusSettingsContract
    {
        /// <summary>
        /// Connection status flag.
        /// </summary>
        public bool? ConnectionEstablished { get; set; }
    }
}
