using System.Collections.Generic;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.DeviceMounting
{
    /// <summary>
    /// Supplies information about the hitsensor with its mounted targets (orientation and all targets)
    /// </summary>
    public class DeviceMountingSettingsContract
    {

        /// <summary>
        /// Orientation of the hitsensor
        /// </summary>
        public DeviceMountingOrientationEnum? Orientation { get; set; }

        /// <summary>
        /// Null means no offset is set, like the nullable orientation above.
        /// </summary>
        public IEnumerable<double> Offset { get; set; }

    }
}
