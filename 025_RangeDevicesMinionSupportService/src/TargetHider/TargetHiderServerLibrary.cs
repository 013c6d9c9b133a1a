/*
 * Serves the target hider endpoints on the server side under the TargetHiderNaming names shared
 * with the client library. InitializeWithCommunicator binds the move event and the action with the
 * communicator alone. It gives the state and settings endpoints their starting contracts.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetHider
{
    public class TargetHiderServerLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceSettings<TargetHiderSettingContract> TargetHiderSettings = new ServerServiceSettings<TargetHiderSettingContract>(TargetHiderNaming.LibraryName, TargetHiderNaming.Objects.TargetHiderSettings);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<TargetHiderStateContract> TargetHiderState = new ServerServiceState<TargetHiderStateContract>(TargetHiderNaming.LibraryName, TargetHiderNaming.Objects.TargetHiderState);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<TargetHiderMoveEvent> TargetHiderMoveInfo = new ServerServiceEvent<TargetHiderMoveEvent>(TargetHiderNaming.LibraryName, TargetHiderNaming.Objects.TargetHiderMoveInfo);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<TargetHiderHideActionProperties> TargetHiderAction = new ServerServiceAction<TargetHiderHideActionProperties>(TargetHiderNaming.LibraryName, TargetHiderNaming.Objects.TargetHiderAction);

        /// <summary>
        /// The parameters come state first, then settings, the reverse of the declaration order of
        /// the endpoints. The two types differ, so a swapped call does not compile.
        /// </summary>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, TargetHiderStateContract targetHiderState, TargetHiderSettingContract targetHiderSettings)
        {
            TargetHiderMoveInfo.Initialize(communicator);
            TargetHiderState.Initialize(communicator, targetHiderState);
            TargetHiderSettings.Initialize(communicator, targetHiderSettings);
            TargetHiderAction.Initialize(communicator);
        }
    }
}
