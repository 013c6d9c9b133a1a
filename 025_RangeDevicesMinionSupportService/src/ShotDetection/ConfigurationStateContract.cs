using RangeDevices.Common.DeviceInterfaces;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection
{
    /// <summary>
    /// Current target configuration on the hitsensor
    /// </summary>
    public class ConfigurationStateContract
    {
        /// <summary>
        /// OPTIONAL: There cannot be multiple target/hitsensors conneted to the same mounting ref -> there cannot be multiple 
        /// hitsensor but same kind (when the target is just mounted on the hitsensor, this property can be used to calculate
        /// the mounting ref kind of the hitsensor the device is connected to)
        /// set -> At least one kind wasn't connected so the mounting ref kind is the other not detected kind 
        /// unset -> This value for mounting ref kind is unused any mounting ref kind can be used
        /// </summary>
        public TargetMountingRefKindEnum MountingRefKind { get; set; } = TargetMountingRefKindEnum.Unspecified;
    }
}
