using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget
{
    /// <summary>
    /// Implements RunningTarget interactions as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class RunningTargetClientLibrary
    {
        /// <summary>
        /// Settings for the RunningTarget 
        /// </summary>
        public ClientServiceSettings<RunningTargetSettingsContract> RTSettings = new ClientServiceSettings<RunningTargetSettingsContract>("RunningTarget", "RTSettings");

        /// <summary>
        /// Current State of the RunnningTarget
        /// </summary>
        public ClientServiceState<RunningTargetStateContract> RTState = new ClientServiceState<RunningTargetStateContract>("RunningTarget", "RTState");

        /// <summary>
        /// Event whenever a move is requested. Contains ETA of move.
        /// </summary>
        public ClientServiceEvent<RunningTargetMoveInfoEvent> RTMoveInfo = new ClientServiceEvent<RunningTargetMoveInfoEvent>("RunningTarget", "RTMoveInfo");


        /// <summary>
        /// Requests movement of the RunningTarget. This Client request results in the StateServer receiving a new CurrentState object.
        /// </summary>
        public ClientServiceAction<RunningTargetMoveActionProperties> RTMoveAction = new ClientServiceAction<RunningTargetMoveActionProperties>("RunningTarget", "RTMoveAction");




        /// <summary>
        /// Client module initialization for running target
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // All four names must match RunningTargetServerLibrary exactly; the order of
            // initialization has no dependency shown here.
            RTMoveInfo.Initialize(communicator);
            RTState.Initialize(communicator);
            RTSettings.Initialize(communicator);
            RTMoveAction.Initialize(communicator);
        }
    }
}
