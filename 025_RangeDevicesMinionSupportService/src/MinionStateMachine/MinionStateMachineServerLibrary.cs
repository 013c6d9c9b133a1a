using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.MinionStateMachine
{
    /// <summary>
    /// Implements MinionStateMachine interaction by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class MinionStateMachineServerLibrary
    {
        /// <summary>
        /// Current state of the minion statemachine
        /// </summary>
        public ServerServiceState<MinionStateMachineStateContract> MinionStatemachine = new ServerServiceState<MinionStateMachineStateContract>("MinionStateMachine", "MinionStatemachine");

        /// <summary>
        /// Server module initialization for the minion statemachine
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        /// <param name="initialState">initial state of the minion statemachine</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, MinionStateMachineStateContract initialState)
        {
            // initialState is the first published value; its error message defaults to empty and
            // its user to Undefined.
            MinionStatemachine.Initialize(communicator, initialState);
        }
    }
}
