namespace Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary
{
    /// <summary>
    /// Naming vocabulary for AthleteMonitorSetupConfiguration components.
    /// Vocabulary exact replication - no abbreviations allowed.
    /// </summary>
    public static class AthleteMonitorSetupConfigurationNaming
    {
        /// <summary>
        /// AthleteMonitorSetupConfiguration library name.
        /// </summary>
        public const string LibraryName = "AthleteMonitorSetupConfiguration";

        /// <summary>
        /// AthleteMonitorSetupConfiguration object names.
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// The wire names leave out the AthleteMonitor prefix that the constant names carry.
            /// Both sides must use these constants rather than the constant names.
            /// </summary>
            public const string AthleteMonitorSetupConfigurationSettings = "SetupConfigurationSettings";
            /// <summary>
            /// Used by both the client and server action objects.
            /// </summary>
            public const string AthleteMonitorSetupConfigurationAction = "SetupConfigurationAction";
        }
    }
}
