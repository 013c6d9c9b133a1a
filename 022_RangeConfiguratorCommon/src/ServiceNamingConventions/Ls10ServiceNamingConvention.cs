/*
 * Naming rules for the Ls10 service: a Target with Lane_ groups, distance and distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class Ls10ServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
{
    public Ls10ServiceNamingConvention() : base(ServiceNames.Ls10Service, Enums.Enums.ServiceType.Target)
    {
    }
}
