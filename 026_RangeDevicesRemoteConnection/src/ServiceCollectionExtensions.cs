/*
 * Registers the remote clients as dependency-injection singletons: ExerciseDeviceMonitoringClient
 * with RemoteDeviceMonitoringErrorHandler, and LaneDeviceContainerClient behind
 * ILaneDeviceContainer. Registering connects nothing; a lane is chosen later through
 * ServiceProviderExtensions.
 */
using Microsoft.Extensions.DependencyInjection;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.RemoteConnection.Client;

namespace RangeDevices.RemoteConnection;

public static class ServiceCollectionExtensions
{
    public static void AddRemoteDeviceMonitoringErrorHandler(this IServiceCollection serviceCollection)
    {
        serviceCollection.AddSingleton<ExerciseDeviceMonitoringClient>();
        serviceCollection.AddSingleton<RemoteDeviceMonitoringErrorHandler>();
    }

    public static void AddDeviceInventoryClient(this IServiceCollection serviceCollection)
    {
        serviceCollection.AddSingleton<ILaneDeviceContainer, LaneDeviceContainerClient>();
    }
}
