namespace Artemis.ServiceInteractionLibraries.UserSessionLibrary
{
    /// <summary>
    /// Service naming constants for UserSession library.
    /// Defines LibraryName and ObjectNames as const strings.
    /// </summary>
    public static class UserSessionNaming
    {
        /// <summary>
        /// Used with Objects for every UserSession service object.
        /// </summary>
        public const string LibraryName = "UserSession";

        /// <summary>
        /// Service object/state names.
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// Renaming these changes the wire identity for both client and server.
            /// </summary>
            public const string SessionStatus = "SessionStatus";
            public const string LoginAction = "LoginAction";
        }
    }
}
