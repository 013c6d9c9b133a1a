using RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget
{
    /// <summary>
    /// Specifies the type of movement action the running target should perform.
    /// These actions command the target into specific movement sequences.
    /// </summary>
    public enum RunningTargetMoveType
    {
        /// <summary>Command target to move to parked position.</summary>
        Park,

        /// <summary>Command target to perform calibration movement.</summary>
        Calibrate,

        /// <summary>Command target to move to left position.</summary>
        ToLeft = 2,
      
        /// <summary>Command target to move to right position.</summary>
        ToRight = 3,
      
        /// <summary>Command target to move to center position.</summary>
        ToCenter = 4
    }

    /// <summary>
    /// Specifies which park position the target should return to when parked.
    /// </summary>
    public enum ParkPosition
    {
        /// <summary>Park on the right side.</summary>
        Right = 0,

        /// <summary>Park on the left side.</summary>
        Left = 1,

        /// <summary>Park in the center.</summary>
        Center = 2
    }

    /// <summary>
    /// Specifies movement speed during sweep operations.
    /// </summary>
    public enum RTSpeed
    {
        /// <summary>Slow movement speed for precise control.</summary>
        Slow,

        /// <summary>Fast movement speed for quick transitions.</summary>
        Fast
    }
}
