using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeOperations.Common.ServiceInteraction
{
    /// <summary>
    /// Defines the client operations and state relating to incoming user exercise notifications.
    /// </summary>
    public class RangeOperationsNotificationClientLibrary
    {
        /// <summary>
        /// Exercise Changed Event for this Client.
        /// </summary>
        public ClientServiceEvent<ChangedEventContract> ChangedEvent =
            new("Notification", "ChangedEvent");

        /// <summary>
        /// Server status state
        /// </summary>
        public ClientServiceState<ServerStatusContract> ServerStatus =
            new("Notification", "ServerStatus");

        /// <summary>
        /// Initializes all client service operations with the given communicator.
        /// </summary>
        /// <param name="communicator">The communicator to use for communication operations.</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // The "Notification" group and the "ChangedEvent" and "ServerStatus" names must match
            // the server library exactly. If they differ, this client never receives the event or
            // the state. Keep both files in step when renaming, and initialize both members before
            // use.
            ChangedEvent.Initialize(communicator);
            ServerStatus.Initialize(communicator);
        }
    }
}
