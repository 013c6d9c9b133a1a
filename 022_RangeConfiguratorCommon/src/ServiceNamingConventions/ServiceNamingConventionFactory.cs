using RangeConfigurator.Common.Exceptions.Service;

namespace RangeConfigurator.Common.ServiceNamingConventions;

/// <summary>
/// A constant added to ServiceNames is picked up by ServiceNameMappingConvention through
/// reflection. It still needs its own case here before a convention can be created.
/// </summary>
public static class ServiceNamingConventionFactory
{
    /// <summary>
    /// Returns a new instance on every call, so changes to IsUsingDistanceIndex or
    /// DefaultSegmentSize stay with that caller's object.
    /// </summary>
    public static IServiceNamingConvention CreateFromServiceName(string serviceName)
    {
        // Exact, case-sensitive match on the ServiceNames constants; a null or unknown name
        // reaches default and throws ServiceNotFoundException.
        switch (serviceName)
        {
            case ServiceNames.Ls2550:
                return new Ls2550ServiceNamingConvention();
            case ServiceNames.Ls10:
                return new Ls10ServiceNamingConvention();
            case ServiceNames.Hs10:
                return new Hs10ServiceNamingConvention();
            case ServiceNames.LaneScoreboard:
                return new LaneScoreboardServiceNamingConvention();
            case ServiceNames.StyxLonConverter:
                return new StyxLonConverterServiceNamingConvention();
            case ServiceNames.Bd95:
                return new Bd95ServiceNamingConvention();
            case ServiceNames.RunningTargetControl:
                return new RunningTargetControlNamingConvention();
            case ServiceNames.RangeScoreboard:
                return new RangeScoreboardNamingConvention();
            // TvGateway has the server service type yet uses lane group names through
            // LaneDeviceServiceNamingConvention.
            case ServiceNames.TvGateway:
                return new TvGatewayNamingConvention();
            // RangeControlStation and RangeScoreboard use their own index prefixes from
            // GroupNames.
            case ServiceNames.RangeControlStation:
                return new RangeControlStationNamingConvention();
            case ServiceNames.RunningTargetMotor:
                return new RunningTargetMotorNamingConvention();
            case ServiceNames.PopupMotor:
                return new PopupMotorServiceNamingConvention();
            case ServiceNames.FriendFoeTarget:
                return new FriendFoeTargetServiceNamingConvention();
            case ServiceNames.AcousticEye:
                return new AcousticEyeServiceNamingConvention();
            case ServiceNames.AcousticBar:
                return new AcousticBarServiceNamingConvention();
            case ServiceNames.AcousticFrame:
                return new AcousticFrameServiceNamingConvention();
            case ServiceNames.TargetLifter:
                return new TargetLifterServiceNamingConvention();
            case ServiceNames.TargetChangerMotor:
                return new TargetChangerMotorServiceNamingConvention();
            case ServiceNames.TargetChangerLite:
                return new TargetChangerLiteServiceNamingConvention();
            case ServiceNames.TargetChanger6302:
                return new TargetChanger6302ServiceNamingConvention();
            case ServiceNames.SonicShotSensor:
                return new SonicShotSensorServiceNamingConvention();
            case ServiceNames.DualShotSensor:
                return new DualShotSensorServiceNamingConvention();
            case ServiceNames.TunnelShotSensor:
                return new TunnelShotSensorServiceNamingConvention();
            case ServiceNames.Mk2ShotSensor:
                return new Mk2ShotSensorServiceNamingConvention();
            case ServiceNames.PortableShotSensor:
                return new PortableShotSensorServiceNamingConvention();
            case ServiceNames.AthleteMonitor:
                return new AthleteMonitorNamingConvention();
            case ServiceNames.Watchtower:
                return new WatchtowerNamingConvention();
            // ScattAdminClient and Watchtower get "ServerService_" groups, since
            // ServerServiceNamingConvention builds the prefix from the type.
            case ServiceNames.ScattAdminClient:
                return new ScattAdminClientNamingConvention();
            case ServiceNames.Tcu:
                return new TcuServiceNamingConvention();
            case ServiceNames.LonTarget:
                return new LonTargetServiceNamingConvention();
            case ServiceNames.Plt2:
                return new Plt2ServiceNamingConvention();
            default:
                throw new ServiceNotFoundException($"Service with name {serviceName} is unknown");
        }
    }
}
