/*
 * Registers what the public client needs in a dependency injection container: the range operations
 * client, infrastructure and Kanopus messaging, a resolver describing this application, and then
 * the container and factory as singletons.
 */
using Microsoft.Extensions.DependencyInjection;
using Telvedor.Common;
using Telvedor.Common.Interfaces;
using RangeOperations.Client;
using NorroZa.Mqtt.Infrastructure;
using NorroZa.Mqtt.Kanopus;

namespace Artemis.RemoteControl.PublicClient;

public static class ServiceCollectionExtensions
{
    public static void AddAthleteMonitorPublicClientFactoryWithContainer(this IServiceCollection serviceCollection)
    {
        serviceCollection.AddRangeOperationsClient();
        serviceCollection.AddNakedInfrastructureNorroZaForSimpleApplications("AthleteMonitorPublicClient");
        serviceCollection.AddKanopusNorroZa();
        // Registered as a ready-made instance, so every resolution returns the same resolver; its
        // identifier repeats the name given to the infrastructure registration above.
        serviceCollection.AddSingleton<IServiceInformationResolver>(new SimpleServiceInformationResolver(new ServiceInformation("AthleteMonitorPublicClient",
                                                                                                                                "AthleteMonitor Remote Control Public Client",
                                                                                                                                null)));
        serviceCollection.AddSingleton<AthleteMonitorPublicClientContainer>();
        // A singleton like the container above, which depends on it; the factory holds only the
        // shared messaging and range operations clients.
        serviceCollection.AddSingleton<AthleteMonitorPublicClientFactory>();
    }
}
