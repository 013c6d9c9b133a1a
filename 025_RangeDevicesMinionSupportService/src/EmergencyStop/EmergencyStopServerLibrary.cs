using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.EmergencyStop
{
    /// <summary>
    /// Implements EmergencyStop interactions by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class EmergencyStopServerLibrary
    {
        /// <summary>
        /// Current state of emergency stop
        /// </summary>
        public ServerServiceState<EmergencyStopStateContract> EmergencyStop = new ServerServiceState<EmergencyStopStateContract>(EmergencyStopNaming.LibraryName, EmergencyStopNaming.Objects.EmergencyStop);

        /// <summary>
        /// Server module initialization for emergency stop
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        /// <param name="initialState">initial state of the Emergency Stop</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, EmergencyStopStateContract initialState)
        {
            // initialState is published first; a default contract reports the stop as inactive.
            this.EmergencyStop.Initialize(communicator, initialState);
        }

    }
}
