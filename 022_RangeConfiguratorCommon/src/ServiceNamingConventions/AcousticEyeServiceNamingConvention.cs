using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class AcousticEyeServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
    {
        /// <summary>
        /// Target on lane groups, addressed by both distance and distance index.
        /// </summary>
        public AcousticEyeServiceNamingConvention() : base(ServiceNames.AcousticEye, Enums.Enums.ServiceType.Target)
        {
        }
    }
}
