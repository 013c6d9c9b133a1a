/*
 * Defines the client-side endpoints and contracts for the target lifter service, named through
 * TargetLifterNaming so they line up with the server library. Two states describe the lifter's
 * range and list of positions and its current state. An action requests a movement, and an event
 * reports a movement's start, duration, distance and position. InitializeWithCommunicator binds
 * all four to one communicator. Positions are in metres, as their InM suffixes state, and the move
 * time is in milliseconds.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;
using System;
using System.Collections.Generic;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetLifter
{
    public class TargetLifterClientLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceState<TargetLifterPositionsContract> TargetLifterPositions = new ClientServiceState<TargetLifterPositionsContract>(TargetLifterNaming.LibraryName, TargetLifterNaming.Objects.TargetLifterPositions);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceState<TargetLifterStateContract> TargetLifterState = new ClientServiceState<TargetLifterStateContract>(TargetLifterNaming.LibraryName, TargetLifterNaming.Objects.TargetLifterState);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceAction<TargetLifterActionContract> TargetLifterAction = new ClientServiceAction<TargetLifterActionContract>(TargetLifterNaming.LibraryName, TargetLifterNaming.Objects.TargetLifterAction);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceEvent<TargetLifterMoveInfoContract> TargetLifterMoveInfo = new ClientServiceEvent<TargetLifterMoveInfoContract>(TargetLifterNaming.LibraryName, TargetLifterNaming.Objects.TargetLifterMoveInfo);

        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            TargetLifterPositions.Initialize(communicator);
            TargetLifterState.Initialize(communicator);
            TargetLifterAction.Initialize(communicator);
            TargetLifterMoveInfo.Initialize(communicator);
        }
    }

    public class TargetLifterPositionsContract
    {
        public double MinimumPositionInM { get; set; }
        public double MaximumPositionInM { get; set; }
        /// <summary>
        /// Starts empty, so a contract with no listed positions still has a usable list; nothing
        /// here keeps the entries between MinimumPositionInM and MaximumPositionInM.
        /// </summary>
        public List<double> PositionListInM { get; set; } = new List<double>();
    }

    public class TargetLifterStateContract
    {
        /// <summary>
        /// A new state contract reports InPosition unless State is set.
        /// </summary>
        public TargetLifterStateType State { get; set; } = TargetLifterStateType.InPosition;
        public bool Calibrated { get; set; }
        public double PositionInM { get; set; }
    }

    public class TargetLifterActionContract
    {
        public TargetLifterMovementType Type { get; set; }
        public double PositionInM { get; set; }
    }

    public class TargetLifterMoveInfoContract
    {
        /// <summary>
        /// DateTimeOffset.MinValue is the value left in a move info whose start was never set.
        /// </summary>
        public DateTimeOffset MovementStart { get; set; } = DateTimeOffset.MinValue;
        public int MoveTimeInMs { get; set; }
        public double Distance { get; set; }
        public double PositionInM { get; set; }
    }
}
