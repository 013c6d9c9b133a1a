using System.Linq;

namespace Artemis.ServiceInteractionLibraries.UserSessionLibrary
{
    /// <summary>
    /// Login/logout action type.
    /// </summary>
    public enum LoginActionType
    {
        /// <summary>
        /// Set user session with LoginProcess and TimeStamp.
        /// </summary>
        SetSession,
        
        /// <summary>
        /// Clear user session (logout).
        /// </summary>
        ClearSession,

        /// <summary>
        /// Login session expires.
        /// Server will clear session data immediately (logout with expired session).
        /// </summary>
        SessionExpires,

        /// <summary>
        /// SCloud token renewal failed.
        /// Server will clear session data and restart sign-on process.
        /// </summary>
        SCloudTokenRenewalFailed,

        /// <summary>
        /// Update user session with new information (e.g., PlayerInformation from SCloud).
        /// Preserves existing LoginProcess and TimeStamp, only updates Key, Display, Player, UserAccountId.
        /// </summary>
        UpdateSession
    }
}
