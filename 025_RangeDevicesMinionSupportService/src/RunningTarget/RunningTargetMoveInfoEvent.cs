using System;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget
{
    /// <summary>
    /// Move Information Event. Sent on each request of move, not each state change of the item itself.
    /// </summary>
    public class RunningTargetMoveInfoEvent
    {
        /// <summary>
        /// Speed requested
        /// </summary>
        public RTSpeed Speed { get; set; }
        
        /// <summary>
        /// MoveKind requested
        /// </summary>
        public RunningTargetMoveType MoveType { get; set; }
        
        /// <summary>
        /// ETA of the move
        /// </summary>
        public uint MoveTimeMs { get; set; }


        /// <summary>
        /// Lower Speed Boundary
        /// </summary>
        public double MinSpeedInMpS { get; set; }

        /// <summary>
        /// Upper Speed Boundary
        /// </summary>
        public double MaxSpeedInMpS { get; set; }

        /// <summary>
        /// Timestamp of movement start
        /// </summary>
        public DateTimeOffset MovementStart { get; set; }


    }

}
