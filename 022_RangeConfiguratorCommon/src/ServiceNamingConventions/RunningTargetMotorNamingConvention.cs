/*
 * Naming rules for the running target motor service: a TargetMover with Lane_ groups, distance and
 * distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class RunningTargetMotorNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
    {
        public RunningTargetMotorNamingConvention() : base(ServiceNames.RunningTargetMotorService, Enums.Enums.ServiceType.TargetMover)
        {
        }
    }
}
