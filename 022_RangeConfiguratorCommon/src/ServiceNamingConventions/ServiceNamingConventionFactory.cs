/*
 * Turns a known service name into a new naming convention object. Each call builds a fresh
 * instance, so changes to the settable IsUsingDistanceIndex or DefaultSegmentSize stay local to
 * that object. Names are matched exactly against ServiceNames constants, and any other name, null
 * included, falls to the default branch and throws ServiceNotFoundException.
 */
using RangeConfigurator.Common.Exceptions.Service;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public static class ServiceNamingConventionFactory
{
    public static IServiceNamingConvention CreateFromServiceName(string serviceName)
    {
        switch (serviceName)
        {
            // These three Target services use Lane_ groups with distance and distance index.
            case ServiceNames.Ls2550Service:
                return new Ls2550ServiceNamingConvention();
            case ServiceNames.Ls10Service:
                return new Ls10ServiceNamingConvention();
            case ServiceNames.Hs10Service:
                return new Hs10ServiceNamingConvention();
            case ServiceNames.LaneScoreboardService:
                return new LaneScoreboardServiceNamingConvention();
            // The only case here with a LonSegment_ prefix, lane grouping on and default segment
            // size 10.
            case ServiceNames.StyxLonConverterService:
                return new StyxLonConverterServiceNamingConvention();
            case ServiceNames.Bd95Service:
                return new Bd95ServiceNamingConvention();
            case ServiceNames.RunningTargetControlService:
                return new RunningTargetControlNamingConvention();
            // Index-based, prefixed RangeScoreBoard_ rather than Lane_.
            case ServiceNames.RangeScoreboardService:
                return new RangeScoreboardNamingConvention();
            // Grouped by Lane_ like lane devices, although its service type is ServerService.
            case ServiceNames.TvGatewayService:
                return new TvGatewayNamingConvention();
            case ServiceNames.RangeControlStationService:
                return new RangeControlStationNamingConvention();
            // From here to the acoustic frame, all use Lane_ groups with distance and distance
            // index.
            case ServiceNames.RunningTargetMotorService:
                return new RunningTargetMotorNamingConvention();
            case ServiceNames.PopupMotorService:
                return new PopupMotorServiceNamingConvention();
            case ServiceNames.FriendFoeTargetService:
                return new FriendFoeTargetServiceNamingConvention();
            case ServiceNames.AcousticEyeService:
                return new AcousticEyeServiceNamingConvention();
            case ServiceNames.AcousticBarService:
                return new AcousticBarServiceNamingConvention();
            case ServiceNames.AcousticFrameService:
                return new AcousticFrameServiceNamingConvention();
            case ServiceNames.TargetLifterService:
                return new TargetLifterServiceNamingConvention();
            case ServiceNames.TargetChangerMotorService:
                return new TargetChangerMotorServiceNamingConvention();
            case ServiceNames.TargetChangerLiteService:
                return new TargetChangerLiteServiceNamingConvention();
            case ServiceNames.TargetChanger6302Service:
                return new TargetChanger6302ServiceNamingConvention();
            // The shot sensors use Lane_ groups without distance.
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
            case ServiceNames.AthleteMonitorService:
                return new AthleteMonitorNamingConvention();
            // Both server services get the ServerService_ prefix from their type name.
            case ServiceNames.WatchtowerApplicationService:
                return new WatchtowerNamingConvention();
            case ServiceNames.ScattAdminClientService:
                return new ScattAdminClientNamingConvention();
            // TcuGroup_ prefix with distance on, distance index off, lane grouping on and segment
            // size 5.
            case ServiceNames.TcuService:
                return new TcuServiceNamingConvention();
            case ServiceNames.LonTargetService:
                return new LonTargetServiceNamingConvention();
            case ServiceNames.Plt2Service:
                return new Plt2ServiceNamingConvention();
            default:
                // Reached by any name not listed above, including null.
                throw new ServiceNotFoundException($"Service with name {serviceName} is unknown");
        }
    }
}
