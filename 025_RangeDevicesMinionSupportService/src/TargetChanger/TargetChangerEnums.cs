namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetChanger
{
    /// <summary>
    /// Specifies the type of movement action the target changer should perform.
    /// These actions command the changer into specific movement sequences.
    /// </summary>
    public enum TargetChangeActionTypeEnum
    {
        /// <summary>Command changer to perform calibration movement.</summary>
        Calibrate,

        /// <summary>Command changer to move to a specific target slot.</summary>
        SetTarget
    }

    /// <summary>
    /// Calibrating is 0 here, while TargetChangeActionTypeEnum also starts with Calibrate at 0.
    /// These are separate enums and must not be mixed.
    /// </summary>
    public enum TargetChangerStateEnum
    {
        Calibrating,
        /// <summary>
        /// Transitioning is the state between calibrating and reaching a slot.
        /// </summary>
        Transitioning,
        InPosition
    }


}
