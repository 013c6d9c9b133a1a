/*
 * Holds the client-side endpoints of the AthleteMonitorSetupConfiguration service: one settings
 * object and one action object. Both are built from the library and object names in
 * AthleteMonitorSetupConfigurationNaming, the same names the server library uses. Neither gets a
 * communicator until InitializeWithCommunicator hands the same one to both.
 */
using Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary;
using ServiceInteractions.Domain.ServiceTypes.Client;
using ServiceInteractions.Domain.Communicator;
using Artemis.ComponentLibrary.Common.Models;

namespace Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary
{
    /// <summary>
    /// Client library for AthleteMonitorSetupConfiguration communication.
    /// Contains all service objects for AthleteMonitorSetupConfiguration testability.
    /// </summary>
    public class AthleteMonitorSetupConfigurationClientLibrary
    {
        
        public readonly ClientServiceSettings<AthleteMonitorSetupConfigurationSettingsContract> SetupConfigurationSettings = new ClientServiceSettings<AthleteMonitorSetupConfigurationSettingsContract>(AthleteMonitorSetupConfigurationNaming.LibraryName, AthleteMonitorSetupConfigurationNaming.Objects.AthleteMonitorSetupConfigurationSettings);

        /// <summary>
        /// Carries AthleteMonitorSetupConfigurationSettingsActionContract, whose
        /// ConfigurationActionType has SetToFactoryDefaults as its only member.
        /// </summary>
        public readonly ClientServiceAction<AthleteMonitorSetupConfigurationSettingsActionContract> SetupConfigurationAction = new ClientServiceAction<AthleteMonitorSetupConfigurationSettingsActionContract>(AthleteMonitorSetupConfigurationNaming.LibraryName, AthleteMonitorSetupConfigurationNaming.Objects.AthleteMonitorSetupConfigurationAction);

        

        /// <summary>
        /// Initializes all service objects with the communicator.
        /// </summary>
        /// <param name="communicator">The service client communicator.</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // No initial settings are passed here; the server library's InitializeWithCommunicator
            // supplies them.
            SetupConfigurationSettings.Initialize(communicator);
            SetupConfigurationAction.Initialize(communicator);
        }
    }
}
