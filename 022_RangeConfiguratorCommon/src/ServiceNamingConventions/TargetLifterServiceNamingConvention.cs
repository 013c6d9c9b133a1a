/*
 * Naming rules for the target lifter: a TargetMover with Lane_ groups, distance and distance
 * index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class TargetLifterServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
{
    public TargetLifterServiceNamingConvention() : base(ServiceNames.TargetLifterService, Enums.Enums.ServiceType.TargetMover)
    {
    }
}
