using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models
{
    /// <summary>
    /// User session information
    /// </summary>
    public class UserSessionInformation
    {
        /// <summary>
        /// Session id
        /// </summary>
        public Guid SessionId { get; set; } = Guid.Empty;

        /// <summary>
        /// User data information
        /// </summary>
        public UserDataModel UserData { get; set; } = new UserDataModel();

        /// <summary>
        /// If session is a connection to shooting sports cloud
        /// </summary>
        public bool ShootingSportsCloudSession { get; set; }
    }
}
