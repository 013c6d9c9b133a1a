/*
 * Naming rules for the athlete monitor service, a ControlUnit with Lane_ groups and no distance
 * use.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class AthleteMonitorNamingConvention : LaneDeviceServiceNamingConvention
{
    public AthleteMonitorNamingConvention() : base(ServiceNames.AthleteMonitorService, Enums.Enums.ServiceType.ControlUnit)
    {
    }
}
