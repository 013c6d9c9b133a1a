/*
 * Serves the target changer endpoints on the server side under the same TargetChangerNaming names
 * the client library uses. InitializeWithCommunicator binds all four endpoints to one
 * communicator. The two states get their starting contracts, while the action and the move event
 * need only the communicator.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetChanger
{
    public class TargetChangerServerLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<TargetChangerStateContract> TargetChangerState = new ServerServiceState<TargetChangerStateContract>(TargetChangerNaming.LibraryName, TargetChangerNaming.Objects.TargetChangerState);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<TargetChangeActionProperties> TargetChangeAction = new ServerServiceAction<TargetChangeActionProperties>(TargetChangerNaming.LibraryName, TargetChangerNaming.Objects.TargetChangeAction);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<TargetChangerMoveEvent> TargetChangerMoveInfo = new ServerServiceEvent<TargetChangerMoveEvent>(TargetChangerNaming.LibraryName, TargetChangerNaming.Objects.TargetChangerMoveInfo);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<SlotAssignmentStateContract> SlotAssignment = new ServerServiceState<SlotAssignmentStateContract>(TargetChangerNaming.LibraryName, TargetChangerNaming.Objects.SlotAssignment);

        /// <summary>
        /// The arguments come changer state first, then slot assignment, and both are handed to
        /// their endpoints unchanged as starting values.
        /// </summary>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, TargetChangerStateContract targetChangerState, SlotAssignmentStateContract slotAssignment)
        {
            TargetChangerState.Initialize(communicator, targetChangerState);
            TargetChangeAction.Initialize(communicator);
            TargetChangerMoveInfo.Initialize(communicator);
            SlotAssignment.Initialize(communicator, slotAssignment);
        }
    }
}
