/*
 * Naming rules for the acoustic eye service: a Target service with Lane_ groups that uses both
 * distance and distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class AcousticEyeServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
    {
        public AcousticEyeServiceNamingConvention() : base(ServiceNames.AcousticEyeService, Enums.Enums.ServiceType.Target)
        {
        }
    }
}
