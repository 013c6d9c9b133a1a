/*
 * Index-based naming for the range control station service, with groups prefixed
 * RangeControlStation_ and service type RangeControlStation.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class RangeControlStationNamingConvention : IndexBasedDeviceServiceNamingConvention
{
    public RangeControlStationNamingConvention() : base(ServiceNames.RangeControlStationService, Enums.Enums.ServiceType.RangeControlStation, GroupNames.RangeControlStationPrefix)
    {
    }
}
