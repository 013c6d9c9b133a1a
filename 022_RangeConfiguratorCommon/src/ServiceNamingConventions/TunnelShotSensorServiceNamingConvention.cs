/*
 * Naming rules for the tunnel shot sensor: a ShotSensor with Lane_ groups and no distance use.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class TunnelShotSensorServiceNamingConvention : LaneDeviceServiceNamingConvention
{
    public TunnelShotSensorServiceNamingConvention() : base(ServiceNames.TunnelShotSensor, Enums.Enums.ServiceType.ShotSensor)
    {
    }
}
