namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget
{
    /// <summary>
    /// Supplies information about the running target settings
    /// </summary>
    public class RunningTargetSettingsContract
    {
        /// <summary>
        /// Null means no speed is set in these settings.
        /// </summary>
        public RTSpeed? Speed { get; set; }

        /// <summary>
        /// Null means no park position is set in these settings.
        /// </summary>
        public ParkPosition? ParkPosition { get; set; }



    }

}
