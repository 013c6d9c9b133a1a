namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.EmergencyStop
{
    /// <summary>
    /// Supplies information about the emergency stop state 
    /// </summary>
    public class EmergencyStopStateContract
    {
        /// <summary>
        /// Current state of the emergency stop
        /// </summary>
        public bool Active { get; set; }
    }
}
