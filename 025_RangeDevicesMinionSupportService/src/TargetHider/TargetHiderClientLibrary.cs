/*
 * Defines the client-side endpoints and contracts for the target hider service, all named through
 * TargetHiderNaming so they match the server library. It covers settings, state, a move event and
 * a hide action, and InitializeWithCommunicator binds all four to one communicator. The contracts
 * carry a park position setting, the current state with a calibration flag, a move's timing and
 * voltage range, and the requested position.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;
using System;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetHider
{
    public class TargetHiderClientLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceSettings<TargetHiderSettingContract> TargetHiderSettings = new ClientServiceSettings<TargetHiderSettingContract>(TargetHiderNaming.LibraryName, TargetHiderNaming.Objects.TargetHiderSettings);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceState<TargetHiderStateContract> TargetHiderState = new ClientServiceState<TargetHiderStateContract>(TargetHiderNaming.LibraryName, TargetHiderNaming.Objects.TargetHiderState);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceEvent<TargetHiderMoveEvent> TargetHiderMoveInfo = new ClientServiceEvent<TargetHiderMoveEvent>(TargetHiderNaming.LibraryName, TargetHiderNaming.Objects.TargetHiderMoveInfo);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceAction<TargetHiderHideActionProperties> TargetHiderAction = new ClientServiceAction<TargetHiderHideActionProperties>(TargetHiderNaming.LibraryName, TargetHiderNaming.Objects.TargetHiderAction);

        /// <summary>
        /// The move event is bound first here and in the server library, so both classes use the
        /// same order.
        /// </summary>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            TargetHiderMoveInfo.Initialize(communicator);
            TargetHiderState.Initialize(communicator);
            TargetHiderSettings.Initialize(communicator);
            TargetHiderAction.Initialize(communicator);
        }
    }

    public class TargetHiderSettingContract
    {
        /// <summary>
        /// ParkPosition is nullable, so a settings contract may leave it unset.
        /// </summary>
        public ParkPositionEnum? ParkPosition { get; set; }
    }

    public class TargetHiderStateContract
    {
        public TargetHiderStateEnum State { get; set; }
        public bool Calibrated { get; set; }
    }

    public class TargetHiderMoveEvent
    {
        public TargetHiderPositionEnum MoveType { get; set; }
        public DateTimeOffset DepartTime { get; set; }
        public DateTimeOffset ArriveTime { get; set; }
        public double MinVoltage { get; set; }
        public double MaxVoltage { get; set; }
    }

    public class TargetHiderHideActionProperties
    {
        /// <summary>
        /// The action reuses TargetHiderPositionEnum, the same type that TargetHiderMoveEvent
        /// reports as its MoveType.
        /// </summary>
        public TargetHiderPositionEnum Type { get; set; }
    }
}
