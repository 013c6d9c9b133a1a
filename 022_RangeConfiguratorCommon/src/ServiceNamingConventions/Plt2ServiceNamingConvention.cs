/*
 * Naming rules for the Plt2 service: a Target with Lane_ groups, distance and distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class Plt2ServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
{
    public Plt2ServiceNamingConvention() : base(ServiceNames.Plt2Service, Enums.Enums.ServiceType.Target)
    {
    }
}
