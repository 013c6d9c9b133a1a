namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.DeviceMounting
{
    /// <summary>
    /// Orientation in which the hitsensor is mounted
    /// </summary>
    public enum DeviceMountingOrientationEnum
    {
        /// <summary>
        /// Explicit values keep the numeric encoding stable if members are reordered.
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Must keep the value 1 for devices already using it.
        /// </summary>
        UpsideDown = 1
    }
}
