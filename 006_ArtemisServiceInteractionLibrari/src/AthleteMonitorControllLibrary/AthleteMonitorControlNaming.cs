namespace Artemis.ServiceInteractionLibraries.AthleteMonitorControllLibrary
{
    /// <summary>
    /// Naming vocabulary for AthleteMonitorControl components.
    /// Vocabulary exact replication - no abbreviations allowed.
    /// </summary>
    public static class AthleteMonitorControlNaming
    {
        /// <summary>
        /// AthleteMonitorControl library name.
        /// </summary>
        public const string LibraryName = "AthleteMonitorControl";

        /// <summary>
        /// AthleteMonitorControl object names.
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// The wire name is "ExecuteCommand", not the constant's name.
            /// </summary>
            public const string ExecuteCommandAction = "ExecuteCommand";
        }
    }
}
