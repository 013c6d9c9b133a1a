namespace Artemis.ServiceInteractionLibraries.ControllerServiceConnectionLibrary
{
    /// <summary>
    /// Naming vocabulary for ControllerServiceConnection components.
    /// Vocabulary exact replication - no abbreviations allowed.
    /// </summary>
    public static class ControllerServiceConnectionNaming
    {
        /// <summary>
        /// ControllerServiceConnection library name.
        /// </summary>
        public const string LibraryName = "ControllerServiceConnection";

        /// <summary>
        /// ControllerServiceConnection object names.
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// Wire name for the state; it must match the server library.
            /// </summary>
            public const string StartupInformation = "StartupInformation";
            /// <summary>
            /// Wire name for the settings object.
            /// </summary>
            public const string ConnectionStatusSettings = "ConnectionStatusSettings";
        }
    }
}
