/*
 * Naming rules for the 6302 target changer: a TargetChanger with Lane_ groups, distance and
 * distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class TargetChanger6302ServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
{
    public TargetChanger6302ServiceNamingConvention() : base(ServiceNames.TargetChanger6302Service, Enums.Enums.ServiceType.TargetChanger)
    {
    }
}
