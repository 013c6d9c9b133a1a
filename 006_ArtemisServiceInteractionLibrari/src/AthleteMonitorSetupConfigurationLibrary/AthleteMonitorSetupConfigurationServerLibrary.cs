using System;
using System.Threading.Tasks;
using ServiceInteractions.Domain.ServiceTypes.Server;
using ServiceInteractions.Domain.Communicator;
using Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary;
using Artemis.ComponentLibrary.Common.Models;

namespace Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary
{
    /// <summary>
    /// Server library for AthleteMonitorSetupConfiguration implementation.
    /// Serves as central repository for initializing and accessing shared services.
    /// </summary>
    public class AthleteMonitorSetupConfigurationServerLibrary
    {
        /// <summary>
        /// These use the same names as the client library, so the settings and the action pair up
        /// across the link.
        /// </summary>
        public readonly ServerServiceSettings<AthleteMonitorSetupConfigurationSettingsContract> SetupConfigurationSettings = new ServerServiceSettings<AthleteMonitorSetupConfigurationSettingsContract>(AthleteMonitorSetupConfigurationNaming.LibraryName, AthleteMonitorSetupConfigurationNaming.Objects.AthleteMonitorSetupConfigurationSettings);

        public readonly ServerServiceAction<AthleteMonitorSetupConfigurationSettingsActionContract> SetupConfigurationAction = new ServerServiceAction<AthleteMonitorSetupConfigurationSettingsActionContract>(AthleteMonitorSetupConfigurationNaming.LibraryName, AthleteMonitorSetupConfigurationNaming.Objects.AthleteMonitorSetupConfigurationAction);
        

        /// <summary>
        /// Initializes all service objects with the communicator (synchronous version).
        /// </summary>
        /// <param name="communicator">The service server communicator.</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, AthleteMonitorSetupConfigurationSettingsContract initialSettings)
        {
            // initialSettings is what clients first read, so each field set here is what a client
            // sees at start.
            SetupConfigurationSettings.Initialize(communicator, initialSettings);
            // The action needs no initial value.
            SetupConfigurationAction.Initialize(communicator);
        }

        /// <summary>
        /// Initializes all service objects with the communicator asynchronously.
        /// </summary>
        /// <param name="communicator">The service server communicator.</param>
        /// <returns>A task representing the asynchronous initialization.</returns>
        public async Task InitializeWithCommunicatorAsync(IServiceServerCommunicator communicator, AthleteMonitorSetupConfigurationSettingsContract initialSettings)
        {
            // Settings are published before the action is ready, so a client can read settings
            // first.
            await SetupConfigurationSettings.InitializeAsync(communicator, initialSettings);
            // Awaited last, so the method finishes only once both objects are ready.
            await SetupConfigurationAction.InitializeAsync(communicator);
        }
    }
}
