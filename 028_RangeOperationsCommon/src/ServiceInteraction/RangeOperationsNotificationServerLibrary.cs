using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;
using System;
using System.Threading.Tasks;

namespace RangeOperations.Common.ServiceInteraction
{
    /// <summary>
    /// Operations and state definitions for the Notification server.
    /// </summary>
    public class RangeOperationsNotificationServerLibrary
    {
        /// <summary>
        /// Exercise Changed Event for this Server.
        /// </summary>
        public ServerServiceEvent<ChangedEventContract> ChangedEvent = new("Notification", "ChangedEvent");

        /// <summary>
        /// Common Server status state
        /// </summary>
        public ServerServiceState<ServerStatusContract> ServerStatus = new("Notification", "ServerStatus");

        /// <summary>
        /// Initializes all server service operations with the given communicator.
        /// </summary>
        /// <param name="communicator">The communicator to use for communication operations.</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator)
        {
            ChangedEvent.Initialize(communicator);
            // The state is seeded with a new contract whose Ready is false, so the published
            // server status starts as not ready. The event needs no seed value.
            ServerStatus.Initialize(communicator, new ServerStatusContract());            
        }
        
        /// <summary>
        /// Each event is stamped with local time and its offset at the moment of firing. Unset
        /// EventType or Payload fields go out as empty strings.
        /// </summary>
        public async Task FireChangedEvent(ChangedEventContract contract)
        {
            await ChangedEvent.FireEventAsync(contract, DateTimeOffset.Now);
        }
    }
}
