/*
 * Base for lane-bound devices: groups are Lane_ plus position, with no distance, distance index or
 * lane grouping, and segment size int.MaxValue.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class LaneDeviceServiceNamingConvention : ServiceNamingConventionAbstract
{
    protected LaneDeviceServiceNamingConvention(string serviceName, Enums.Enums.ServiceType serviceType) : 
        base(serviceName, serviceType, GroupNames.LanePrefix, false, false, false, int.MaxValue)
    {
    }
}
