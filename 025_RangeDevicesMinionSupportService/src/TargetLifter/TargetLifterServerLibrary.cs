using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetLifter
{
    /// <summary>
    /// Server side of the target lifter. It uses the same service name and member names as
    /// TargetLifterClientLibrary.
    /// </summary>
    public class TargetLifterServerLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<TargetLifterPositionsContract> TargetLifterPositions = new ServerServiceState<TargetLifterPositionsContract>(nameof(TargetLifterInterfaceFileType.TargetLifter), nameof(ServerServiceLibraryDefinitions.TargetLifterPositions));
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<TargetLifterStateContract> TargetLifterState = new ServerServiceState<TargetLifterStateContract>(nameof(TargetLifterInterfaceFileType.TargetLifter), nameof(ServerServiceLibraryDefinitions.TargetLifterState));
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<TargetLifterActionContract> TargetLifterAction = new ServerServiceAction<TargetLifterActionContract>(nameof(TargetLifterInterfaceFileType.TargetLifter), nameof(ServerServiceLibraryDefinitions.TargetLifterAction));
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<TargetLifterMoveInfoContract> TargetLifterMoveInfo = new ServerServiceEvent<TargetLifterMoveInfoContract>(nameof(TargetLifterInterfaceFileType.TargetLifter), nameof(ServerServiceLibraryDefinitions.TargetLifterMoveInfo));

        /// <summary>
        /// The states need an initial value so clients get a value at once. Actions and events
        /// carry no initial value.
        /// </summary>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, TargetLifterPositionsContract targetLifterPositions, TargetLifterStateContract targetLifterState)
        {
            TargetLifterPositions.Initialize(communicator, targetLifterPositions);
            TargetLifterState.Initialize(communicator, targetLifterState);
            TargetLifterAction.Initialize(communicator);
            TargetLifterMoveInfo.Initialize(communicator);
        }
    }
}
