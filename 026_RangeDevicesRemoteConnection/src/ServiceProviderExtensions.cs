/*
 * Connects the dependency-injection singletons to a lane once the provider is built, by resolving
 * them and calling ConnectToLane. Passing lane 0 leaves them unconnected.
 */
using Microsoft.Extensions.DependencyInjection;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.RemoteConnection.Client;

namespace RangeDevices.RemoteConnection;

public static class ServiceProviderExtensions
{
    public static void UseRemoteDeviceMonitoringErrorHandlerForLane(this IServiceProvider serviceProvider, int lane)
    {
        // Don't actually need either of these until the lane is connected, so connect the service singletons
        var _ = serviceProvider.GetRequiredService<RemoteDeviceMonitoringErrorHandler>();
        var client = serviceProvider.GetRequiredService<ExerciseDeviceMonitoringClient>();
        client.ConnectToLane(lane);
    }

    public static void UseDeviceContainerClientForLane(this IServiceProvider serviceProvider, int lane)
    {
        // Requires ILaneDeviceContainer to be registered as LaneDeviceContainerClient, as
        // AddDeviceInventoryClient does; with any other type the cast gives null.
        var container = serviceProvider.GetRequiredService<ILaneDeviceContainer>() as LaneDeviceContainerClient;
        container!.ConnectToLane(lane);
    }
}
