/*
 * Abstract base for lane devices that also place groups by distance: Lane_ prefix, distance and
 * distance index on, no lane grouping, segment size int.MaxValue. Its prefix constant has the same
 * text as GroupNames.LanePrefix.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public abstract class LaneDistanceAndDistanceIndexDeviceServiceNamingConvention : ServiceNamingConventionAbstract
{
    public const string GroupNamePrefixLane = "Lane_";

    protected LaneDistanceAndDistanceIndexDeviceServiceNamingConvention(string serviceName, Enums.Enums.ServiceType serviceType) : 
        base(serviceName, serviceType, GroupNamePrefixLane, true, true, false, int.MaxValue)
    {
    }
}
