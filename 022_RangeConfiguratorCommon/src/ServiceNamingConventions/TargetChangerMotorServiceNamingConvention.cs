/*
 * Naming rules for the target changer motor: a TargetChanger with Lane_ groups, distance and
 * distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class TargetChangerMotorServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
{
    public TargetChangerMotorServiceNamingConvention() : base(ServiceNames.TargetChangerMotorService, Enums.Enums.ServiceType.TargetChanger)
    {
    }
}
