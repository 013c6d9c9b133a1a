using System;

namespace Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary
{
    /// <summary>
    /// Contract for sending action to AthleteMonitorSetupConfiguration service.
    /// Used to reset configuration to factory defaults.
    /// </summary>
    public class AthleteMonitorSetupConfigurationSettingsActionContract
    {
        /// <summary>
        /// Only SetToFactoryDefaults exists, so this is the default value of the enum.
        /// </summary>
        public ConfigurationActionType Action { get; set; }
    }
}
