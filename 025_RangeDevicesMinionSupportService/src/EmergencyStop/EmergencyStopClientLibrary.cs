using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.EmergencyStop
{
    /// <summary>
    /// Implements EmergencyStop interaction as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class EmergencyStopClientLibrary
    {
        /// <summary>
        /// Current state of emergency stop
        /// </summary>
        public ClientServiceState<EmergencyStopStateContract> EmergencyStop = new ClientServiceState<EmergencyStopStateContract>(EmergencyStopNaming.LibraryName, EmergencyStopNaming.Objects.EmergencyStop);

        /// <summary>
        /// Client module initialization for emergency stop
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Names come from EmergencyStopNaming, which keeps them equal to
            // EmergencyStopServerLibrary.
            this.EmergencyStop.Initialize(communicator);
        }
    }
}
