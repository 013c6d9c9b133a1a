/*
 * Defines the client-side endpoints and contracts for the target changer service. All four
 * endpoints take their library and object names from TargetChangerNaming, which the server library
 * also uses, so both sides stay aligned while they reference those constants.
 * InitializeWithCommunicator binds the changer state, the change action, the move event and the
 * slot-assignment state to one communicator. The contracts describe a requested change, a finished
 * move with its timing and voltage range, and which identifier sits in each slot.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;
using System;
using System.Collections.Generic;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetChanger
{
    public class TargetChangerClientLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceState<TargetChangerStateContract> TargetChangerState = new ClientServiceState<TargetChangerStateContract>(TargetChangerNaming.LibraryName, TargetChangerNaming.Objects.TargetChangerState);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceAction<TargetChangeActionProperties> TargetChangeAction = new ClientServiceAction<TargetChangeActionProperties>(TargetChangerNaming.LibraryName, TargetChangerNaming.Objects.TargetChangeAction);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceEvent<TargetChangerMoveEvent> TargetChangerMoveInfo = new ClientServiceEvent<TargetChangerMoveEvent>(TargetChangerNaming.LibraryName, TargetChangerNaming.Objects.TargetChangerMoveInfo);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceState<SlotAssignmentStateContract> SlotAssignment = new ClientServiceState<SlotAssignmentStateContract>(TargetChangerNaming.LibraryName, TargetChangerNaming.Objects.SlotAssignment);

        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            TargetChangerState.Initialize(communicator);
            TargetChangeAction.Initialize(communicator);
            TargetChangerMoveInfo.Initialize(communicator);
            SlotAssignment.Initialize(communicator);
        }
    }

    public class TargetChangeActionProperties
    {
        public TargetChangeActionTypeEnum Type { get; set; }
        public int TargetIndex { get; set; }
    }

    public class TargetChangerMoveEvent
    {
        public TargetChangeActionTypeEnum MoveType { get; set; }
        public int TargetIndex { get; set; }
        public DateTimeOffset DepartTime { get; set; }
        public DateTimeOffset ArriveTime { get; set; }
        public double MinVoltage { get; set; }
        public double MaxVoltage { get; set; }
        /// <summary>
        /// MoveDurationMillis is in milliseconds and travels alongside DepartTime and ArriveTime;
        /// nothing here keeps it equal to their difference.
        /// </summary>
        public int MoveDurationMillis { get; set; }
    }

    public class SlotAssignmentStateContract
    {
        public int NrOfSlots { get; set; }
        /// <summary>
        /// Starts as an empty list, so readers can enumerate it without a null check; this class
        /// does not tie its length to NrOfSlots.
        /// </summary>
        public List<Guid> SlotAssignment { get; set; } = new List<Guid>();
    }
}
