/*
 * Naming rules for the Ls2550 service: a Target with Lane_ groups, distance and distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class Ls2550ServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
{
    public Ls2550ServiceNamingConvention() : base(ServiceNames.Ls2550Service, Enums.Enums.ServiceType.Target)
    {
    }
}
