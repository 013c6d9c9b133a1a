/*
 * Starts infrastructure and Kanopus messaging on a built provider, then resolves the factory or
 * container singleton that AddAthleteMonitorPublicClientFactoryWithContainer registered.
 * GetRequiredService throws if that registration was skipped.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using NorroZa.Mqtt.Infrastructure;
using NorroZa.Mqtt.Kanopus;

namespace Artemis.RemoteControl.PublicClient;

public static class ServiceProviderExtensions
{
    public static async Task<AthleteMonitorPublicClientFactory> UseAthleteMonitorPublicClientFactory(this IServiceProvider serviceProvider)
    {
        // Both messaging startups begin before either is awaited; if either faults, WhenAll
        // rethrows and nothing is resolved.
        await Task.WhenAll(serviceProvider.UseInfrastructureNorroZa(),
                           serviceProvider.UseKanopusNorroZa());
        return serviceProvider.GetRequiredService<AthleteMonitorPublicClientFactory>();
    }

    public static async Task<AthleteMonitorPublicClientContainer> UseAthleteMonitorPublicClientContainer(this IServiceProvider serviceProvider)
    {
        await Task.WhenAll(serviceProvider.UseInfrastructureNorroZa(),
                           serviceProvider.UseKanopusNorroZa());
        return serviceProvider.GetRequiredService<AthleteMonitorPublicClientContainer>();
    }
}
