using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection
{
    /// <summary>
    /// Implements ShotDetection interactions as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class ShotDetectionOnlyClientLibrary
    {
        /// <summary>
        /// Shot detected
        /// </summary>
        public ClientServiceEvent<ShotEventContract> ShotDetected = new ClientServiceEvent<ShotEventContract>("ShotDetection", "ShotDetected");

        /// <summary>
        /// Client module initialization for Shot detection
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Subscribes only to shot events, for consumers that need neither demo shot settings
            // nor configuration; the names must equal those of ShotDetectionServerLibrary.
            ShotDetected.Initialize(communicator);
        }
    }
}
