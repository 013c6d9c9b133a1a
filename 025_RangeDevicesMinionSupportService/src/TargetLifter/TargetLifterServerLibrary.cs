/*
 * Serves the target lifter endpoints on the server side under the TargetLifterNaming names shared
 * with the client library. InitializeWithCommunicator gives the positions and state endpoints
 * their starting contracts. It binds the action and the move event with the communicator alone.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetLifter
{
    public class TargetLifterServerLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<TargetLifterPositionsContract> TargetLifterPositions = new ServerServiceState<TargetLifterPositionsContract>(TargetLifterNaming.LibraryName, TargetLifterNaming.Objects.TargetLifterPositions);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<TargetLifterStateContract> TargetLifterState = new ServerServiceState<TargetLifterStateContract>(TargetLifterNaming.LibraryName, TargetLifterNaming.Objects.TargetLifterState);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<TargetLifterActionContract> TargetLifterAction = new ServerServiceAction<TargetLifterActionContract>(TargetLifterNaming.LibraryName, TargetLifterNaming.Objects.TargetLifterAction);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<TargetLifterMoveInfoContract> TargetLifterMoveInfo = new ServerServiceEvent<TargetLifterMoveInfoContract>(TargetLifterNaming.LibraryName, TargetLifterNaming.Objects.TargetLifterMoveInfo);

        /// <summary>
        /// Positions come before state in the parameter list, and each contract is handed on
        /// unchanged. The two types differ, so a swapped call fails to compile.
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
