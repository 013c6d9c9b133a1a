using System;
using System.Threading.Tasks;
using ServiceInteractions.Domain.ServiceTypes.Server;
using ServiceInteractions.Domain.Communicator;
using Artemis.ServiceInteractionLibraries.ControllerServiceConnectionLibrary;
using Artemis.ComponentLibrary.Common.Models;


namespace Artemis.ServiceInteractionLibraries.ControllerServiceConnectionLibrary
{
    /// <summary>
    /// Server library for ControllerServiceConnection implementation.
    /// Serves as central repository for initializing and accessing shared services.
    /// </summary>
    public class ControllerServiceConnectionServerLibrary
    {
        /// <summary>
        /// Server startup information state.
        /// Contains startup information including connection status and timestamp.
        /// </summary>
        public ServerServiceState<StartupInformationContract> StartupInformation = new ServerServiceState<StartupInformationContract>(ControllerServiceConnectionNaming.LibraryName, ControllerServiceConnectionNaming.Objects.StartupInformation);

        /// <summary>
        /// Connection status settings state.
        /// Contains status of server service connection initialization.
        /// </summary>
        public ServerServiceSettings<ConnectionStatusSettingsContract> ConnectionStatus = new ServerServiceSettings<ConnectionStatusSettingsContract>(ControllerServiceConnectionNaming.LibraryName, ControllerServiceConnectionNaming.Objects.ConnectionStatusSettings);

        /// <summary>
        /// Initializes all service objects with the communicator (synchronous version).
        /// </summary>
        /// <param name="communicator">The service server communicator.</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, StartupInformationContract initialStartupInformation, ConnectionStatusSettingsContract initialConnectionSetting)
        {
            // Settings are initialized before the startup state, in the same order as the async
            // overload, but without its delay.
            ConnectionStatus.Initialize(communicator, initialConnectionSetting);
            StartupInformation.Initialize(communicator, initialStartupInformation);
        }

        /// <summary>
        /// Initializes all service objects with the communicator asynchronously.
        /// </summary>
        /// <param name="communicator">The service server communicator.</param>
        /// <returns>A task representing the asynchronous initialization.</returns>
        public async Task InitializeWithCommunicatorAsync(IServiceServerCommunicator communicator, StartupInformationContract initialStartupInformation, ConnectionStatusSettingsContract initialConnectionSetting)
        {
            // Connection settings are initialized before startup information, so a client that
            // reacts to the startup state can already read the connection settings.
            await ConnectionStatus.InitializeAsync(communicator, initialConnectionSetting);

            // The one-second pause separates the connection settings from the startup state, so
            // the startup state is never published in the same instant as the settings. The
            // synchronous overload has no such pause.
            await Task.Delay(1000); // just to be safe, wait a bit before sending initial state

            // StartTime in the passed contract was stamped when that contract was constructed, not
            // when it is published here, so it comes before this call by at least the one-second
            // delay.
            await StartupInformation.InitializeAsync(communicator, initialStartupInformation);
        }

    }
}
