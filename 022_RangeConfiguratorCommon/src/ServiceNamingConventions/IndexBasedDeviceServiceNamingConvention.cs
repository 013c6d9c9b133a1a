/*
 * Naming rules for services grouped by index under a prefix the caller supplies, with no distance,
 * distance index or lane grouping, and segment size int.MaxValue.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class IndexBasedDeviceServiceNamingConvention : ServiceNamingConventionAbstract
{
    public IndexBasedDeviceServiceNamingConvention(string serviceName, Enums.Enums.ServiceType serviceType, string groupNamePrefix) :
        base(serviceName, serviceType, groupNamePrefix, false, false, false, int.MaxValue)
    {
    }
}
