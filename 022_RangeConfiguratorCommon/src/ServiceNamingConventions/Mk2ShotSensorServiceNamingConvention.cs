/*
 * Naming rules for the Mk2 shot sensor: a ShotSensor with Lane_ groups and no distance use.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;
public class Mk2ShotSensorServiceNamingConvention : LaneDeviceServiceNamingConvention
{
    public Mk2ShotSensorServiceNamingConvention() : base(ServiceNames.Mk2ShotSensor, Enums.Enums.ServiceType.ShotSensor)
    {
    }
}
