using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.PaperFeed
{
    /// <summary>
    /// Implements the PaperFeed interactions as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class PaperFeedClientLibrary
    {
        /// <summary>
        /// Execute Paper Feed
        /// </summary>
        public ClientServiceAction<PaperFeedExecuteActionContract> ExecutePaperFeed = new ClientServiceAction<PaperFeedExecuteActionContract>("PaperFeed", "RequestPaperFeedMove");

        /// <summary>
        /// Client module initialization for paper feed
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // The wire name "RequestPaperFeedMove" differs from the field name and must match
            // PaperFeedServerLibrary.
            ExecutePaperFeed.Initialize(communicator);
        }
    }
}
