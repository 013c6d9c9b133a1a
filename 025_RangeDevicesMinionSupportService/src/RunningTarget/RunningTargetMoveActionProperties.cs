namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget
{
    /// <summary>
    /// Supplies the information for a move request. Used for Action ClientServices.
    /// </summary>
    public class RunningTargetMoveActionProperties
    {
        /// <summary>
        /// Viewpoint or sideParked
        /// </summary>
        public RunningTargetMoveType Type { get; set; }

    }
}
