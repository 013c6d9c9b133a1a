/*
 * Naming rules for the sonic shot sensor: a ShotSensor with Lane_ groups and no distance use.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class SonicShotSensorServiceNamingConvention : LaneDeviceServiceNamingConvention
{
    public SonicShotSensorServiceNamingConvention() : base(ServiceNames.SonicShotSensor, Enums.Enums.ServiceType.ShotSensor)
    {
    }
}
