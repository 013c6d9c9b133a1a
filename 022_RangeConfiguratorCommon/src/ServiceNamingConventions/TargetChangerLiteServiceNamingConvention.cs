/*
 * Naming rules for the lite target changer: a TargetChanger with Lane_ groups, distance and
 * distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class TargetChangerLiteServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
{
    public TargetChangerLiteServiceNamingConvention() : base(ServiceNames.TargetChangerLiteService, Enums.Enums.ServiceType.TargetChanger)
    {
    }
}
