using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget
{
    /// <summary>
    /// Names for the running target library. Each string is part of the message contract, so the
    /// value, not the constant name, is what must stay stable.
    /// </summary>
    public static class RunningTargetNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "RunningTarget";
        
        public static class Objects
        {
            /// <summary>
            /// Object names use the "RT" prefix as spelled here; peers match them exactly.
            /// </summary>
            [CreateDefinitionFile]
            public const string RTSettings = "RTSettings";

            [CreateDefinitionFile]
            public const string RTState = "RTState";

            [CreateDefinitionFile]
            public const string RTMoveAction = "RTMoveAction";

            [CreateDefinitionFile]
            public const string RTMoveInfo = "RTMoveInfo";
        }
    }

    /// <summary>
    /// Represents the physical state of the running target.
    /// These states are continuously monitored and reported.
    /// </summary>
    public enum RunningTargetState
    {
        /// <summary>Target is parked.</summary>
        Parked,

        /// <summary>Target is performing calibration movement.</summary>
        Calibrating,

        /// <summary>Target is positioned on the left side.</summary>
        Left,

        /// <summary>Target is positioned on the right side.</summary>
        Right,

        /// <summary>Target is positioned in the center.</summary>
        Center,

        /// <summary>Target is executing a left sweep movement.</summary>
        LeftSweep,

        /// <summary>Target is executing a right sweep movement.</summary>
        RightSweep
    }
}
