/*
 * Naming rules for the dual shot sensor: a ShotSensor with Lane_ groups and no distance use.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class DualShotSensorServiceNamingConvention : LaneDeviceServiceNamingConvention
{
    public DualShotSensorServiceNamingConvention() : base(ServiceNames.DualShotSensor, Enums.Enums.ServiceType.ShotSensor)
    {
    }
}
