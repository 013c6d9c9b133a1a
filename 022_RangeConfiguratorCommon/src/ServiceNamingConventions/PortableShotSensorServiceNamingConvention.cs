/*
 * Naming rules for the portable shot sensor: a ShotSensor with Lane_ groups and no distance use.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class PortableShotSensorServiceNamingConvention : LaneDeviceServiceNamingConvention
{
    public PortableShotSensorServiceNamingConvention() : base(ServiceNames.PortableShotSensor, Enums.Enums.ServiceType.ShotSensor)
    {
    }
}
