/*
 * Naming rules for the acoustic frame service: a Target service with Lane_ groups, distance and
 * distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class AcousticFrameServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
{
    public AcousticFrameServiceNamingConvention() : base(ServiceNames.AcousticFrameService, Enums.Enums.ServiceType.Target)
    {
    }
}
