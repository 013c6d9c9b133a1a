/*
 * Naming rules for the LON target service: a Target with Lane_ groups, distance and distance
 * index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class LonTargetServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
    {
        public LonTargetServiceNamingConvention() : base(ServiceNames.LonTargetService, Enums.Enums.ServiceType.Target)
        {
        }
    }
}
