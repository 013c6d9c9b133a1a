/*
 * Naming rules for the running target control service: a ControlUnit with Lane_ groups and no
 * distance use.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class RunningTargetControlNamingConvention : LaneDeviceServiceNamingConvention
    {
        public RunningTargetControlNamingConvention() : base(ServiceNames.RunningTargetControlService, Enums.Enums.ServiceType.ControlUnit)
        {
        }
    }
}
