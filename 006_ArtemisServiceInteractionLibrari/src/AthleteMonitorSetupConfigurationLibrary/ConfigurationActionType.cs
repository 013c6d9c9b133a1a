namespace Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary
{
    /// <summary>
    /// Configuration action types for AthleteMonitorSetupConfiguration.
    /// </summary>
    public enum ConfigurationActionType
    {
        /// <summary>
        /// Reset configuration to factory defaults.
        /// </summary>
        SetToFactoryDefaults
    }
}
