using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetChanger
{
    /// <summary>
    /// Server side of the target changer. The names must match TargetChangerClientLibrary.
    /// </summary>
    public class TargetChangerServerLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<TargetChangerStateContract> TargetChangerState = new ServerServiceState<TargetChangerStateContract>(nameof(TargetChangerInterfaceFileType.TargetChanger), nameof(ServerServiceLibraryDefinitions.TargetChangerState));
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<TargetChangeActionProperties> TargetChangeAction = new ServerServiceAction<TargetChangeActionProperties>(nameof(TargetChangerInterfaceFileType.TargetChanger), nameof(ServerServiceLibraryDefinitions.TargetChangeAction));
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<TargetChangerMoveEvent> TargetChangerMoveInfo = new ServerServiceEvent<TargetChangerMoveEvent>(nameof(TargetChangerInterfaceFileType.TargetChanger), nameof(ServerServiceLibraryDefinitions.TargetChangerMoveInfo));
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<SlotAssignmentStateContract> SlotAssignment = new ServerServiceState<SlotAssignmentStateContract>(nameof(TargetChangerInterfaceFileType.TargetChanger), nameof(ServerServiceLibraryDefinitions.SlotAssignment));

        /// <summary>
        /// Both states must be given initial values. The changer state contract is not shown here.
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
