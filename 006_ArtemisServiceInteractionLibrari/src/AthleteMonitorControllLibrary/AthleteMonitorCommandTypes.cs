namespace Artemis.ServiceInteractionLibraries.AthleteMonitorControllLibrary
{
    /// <summary>
    /// Command type identifiers for AthleteMonitorControl.
    /// </summary>
    public static class AthleteMonitorCommandTypes
    {
        /// <summary>
        /// The client sends this exact string and the server matches commands against it, so both
        /// sides must use this constant. Changing the spelling on one side only would make the
        /// server ignore reset requests.
        /// </summary>
        public const string ResetLogoutTimer = "ResetLogoutTmer";
    }
}
