namespace Artemis.ComponentLibrary.Common.Models
{
    /// <summary>
    /// Stores information about the status of the user login/logout
    /// </summary>
    public class UserSessionStatus
    {
        /// <summary>
        /// If user is logged in
        /// </summary>
        public bool LoggedIn { get; set; }

        /// <summary>
        /// Login information
        /// </summary>
        /// <remarks>
        /// If information is non null, user may be logged in
        /// </remarks>
        public UserSessionInformation UserSessionInformation { get; set; }
    }
}
