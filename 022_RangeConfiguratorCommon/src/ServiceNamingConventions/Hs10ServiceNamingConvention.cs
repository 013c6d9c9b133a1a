/*
 * Naming rules for the Hs10 service: a Target with Lane_ groups, distance and distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class Hs10ServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
    {
        public Hs10ServiceNamingConvention() : base(ServiceNames.Hs10Service, Enums.Enums.ServiceType.Target)
        {
        }
    }
}
