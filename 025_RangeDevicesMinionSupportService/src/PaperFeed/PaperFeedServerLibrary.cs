using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.PaperFeed
{
    /// <summary>
    /// Implements the paper feed interactions as Server by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class PaperFeedServerLibrary
    {
        /// <summary>
        /// Execute paper feed
        /// </summary>
        public ServerServiceAction<PaperFeedExecuteActionContract> ExecutePaperFeed = new ServerServiceAction<PaperFeedExecuteActionContract>("PaperFeed", "RequestPaperFeedMove");

        /// <summary>
        /// Server module initialization for PaperFeed
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator)
        {
            // Action name "RequestPaperFeedMove" must stay identical to the client; an action
            // request without a count defaults to one feed.
            ExecutePaperFeed.Initialize(communicator);
        }
    }
}
