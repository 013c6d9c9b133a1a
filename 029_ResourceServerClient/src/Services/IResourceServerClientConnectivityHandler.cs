using System;

namespace ResourceServer.Client.Services
{
    /// <summary>
    /// Handles connection refused and can forwards connection refused to underlying services if needed.
    /// </summary>
    public interface IResourceServerClientConnectivityHandler
    {
        /// <summary>
        /// Handles the event connection refused.
        /// </summary>
        /// <param name="exception">The exception causing connection refused. Optional.</param>
        void HandleConnectionRefused(Exception exception = null);

        /// <summary>
        /// Handles the event connection established.
        /// </summary>
        void HandleConnectionEstablished();
    }
}
