using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class RunningTargetControlNamingConvention : LaneDeviceServiceNamingConvention
    {
        /// <summary>
        /// Control unit on lane groups only, with no distance.
        /// </summary>
        public RunningTargetControlNamingConvention() : base(ServiceNames.RunningTargetControl, Enums.Enums.ServiceType.ControlUnit)
        {
        }
    }
}
