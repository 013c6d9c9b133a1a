namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetLifter
{
    /// <summary>
    /// State values are implicit starting at Parked = 0, and InMaintenancePosition is 4. Add new
    /// members at the end only, so that existing numeric values stay the same.
    /// </summary>
    public enum TargetLifterStateType
    {
        Parked,
        Calibrating,
        Transitioning,
        InPosition,
        InMaintenancePosition
    }

    /// <summary>
    /// Specifies the type of movement action the target lifter should perform.
    /// These actions command the lifter into specific movement sequences.
    /// </summary>
    public enum TargetLifterMovementType
    {
        /// <summary>Command lifter to move to parked position.</summary>
        Park,

        /// <summary>Command lifter to perform calibration movement.</summary>
        Calibrate,

        /// <summary>Command lifter to move to a specific target slot position.</summary>
        MoveToPosition,

        /// <summary>Command lifter to move to maintenance position.</summary>
        MoveToMainenancePosition
    }


}
