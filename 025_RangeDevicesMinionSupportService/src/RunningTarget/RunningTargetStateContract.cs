namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget
{
    /// <summary>
    /// Supplies information about the running target state 
    /// </summary>
    public class RunningTargetStateContract
    {
        ///<summary>
        /// Current state of the running target
        /// </summary>
        public RunningTargetState State { get; set; } = RunningTargetState.Calibrating;

        /// <summary>
        /// Wether the RunningTarget was calibrated or not.
        /// </summary>
        public bool Calibrated { get; set; }
    }

}
