using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.MinionStateMachine
{
    /// <summary>
    /// Implements MinionStateMachine interaction as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class MinionStateMachineClientLibrary
    {
        /// <summary>
        /// Current state of the minion state machine
        /// </summary>
        public ClientServiceState<MinionStateMachineStateContract> MinionStatemachine = new ClientServiceState<MinionStateMachineStateContract>("MinionStateMachine", "MinionStatemachine");

        /// <summary>
        /// Client module initialization for the minion state machine
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Library "MinionStateMachine" and object "MinionStatemachine" differ in case and must
            // be copied exactly from the server library.
            MinionStatemachine.Initialize(communicator);
        }
    }
}
