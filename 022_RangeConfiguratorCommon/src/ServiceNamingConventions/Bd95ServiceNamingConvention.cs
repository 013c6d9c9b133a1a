/*
 * Naming rules for the Bd95 service: Lane_ groups, service type Bd95, no distance or distance
 * index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class Bd95ServiceNamingConvention : LaneDeviceServiceNamingConvention
{
    public Bd95ServiceNamingConvention() : base(ServiceNames.Bd95Service, Enums.Enums.ServiceType.Bd95)
    {
    }
}
