/*
 * Naming rules for the acoustic bar service: a Target service with Lane_ groups that uses both
 * distance and distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class AcousticBarServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
    {
        public AcousticBarServiceNamingConvention() : base(ServiceNames.AcousticBarService, Enums.Enums.ServiceType.Target)
        {
        }
    }
}
