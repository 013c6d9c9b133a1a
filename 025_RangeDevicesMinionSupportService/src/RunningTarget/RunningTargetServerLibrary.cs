using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget
{
    /// <summary>
    /// Implements RunningTarget interactions by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class RunningTargetServerLibrary
    {
        /// <summary>
        /// Settings for the RunningTarget 
        /// </summary>
        public ServerServiceSettings<RunningTargetSettingsContract> RTSettings = new ServerServiceSettings<RunningTargetSettingsContract>("RunningTarget", "RTSettings");
        
        /// <summary>
        /// CurrentState of the RunningTarget 
        /// </summary>
        public ServerServiceState<RunningTargetStateContract> RTState = new ServerServiceState<RunningTargetStateContract>("RunningTarget", "RTState");

        /// <summary>
        /// Event whenever a move is requested. Contains ETA of move.
        /// </summary>
        public ServerServiceEvent<RunningTargetMoveInfoEvent> RTMoveInfo = new ServerServiceEvent<RunningTargetMoveInfoEvent>("RunningTarget", "RTMoveInfo");

        /// <summary>
        /// Requests movement of the RunningTarget. This client request results in the StateServer receiving a new packet.
        /// </summary>
        public ServerServiceAction<RunningTargetMoveActionProperties> RTMoveAction = new ServerServiceAction<RunningTargetMoveActionProperties>("RunningTarget", "RTMoveAction");

        /// <summary>
        /// Server module initialization for running target
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        /// <param name="initialState">initial state of the running target</param>
        /// <param name="initialSettings">initial settings of the running target</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, RunningTargetStateContract initialState, RunningTargetSettingsContract initialSettings)
        {
            // The move info event and move action need no initial value; the state and settings
            // are seeded with the given objects.
            RTMoveInfo.Initialize(communicator);
            // A default RunningTargetStateContract starts as Calibrating and not calibrated, so
            // pass an explicit state if the target is already ready.
            RTState.Initialize(communicator, initialState); 
            // Null properties in initialSettings stay unset for clients.
            RTSettings.Initialize(communicator, initialSettings);
            RTMoveAction.Initialize(communicator);
        }
    }
}
