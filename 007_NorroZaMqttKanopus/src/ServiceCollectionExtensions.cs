/*
 * Registers the client as a singleton behind its interface, plus JSON serialization support.
 * TryAddSingleton skips the client when that interface is already registered, so an earlier
 * registration wins and repeated calls add nothing.
 */
using Framework.Json.SystemText;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using NorroZa.Mqtt.Kanopus.KanopusClient;

namespace NorroZa.Mqtt.Kanopus
{
    public static class ServiceCollectionExtensions
    {
        public static void AddKanopusNorroZa(this IServiceCollection serviceCollection)
        {
            serviceCollection.TryAddSingleton<IKanopusNorroZaClient, KanopusNorroZaClient>();
            serviceCollection.TryAddSystemTextJsonSerialization();
        }
    }
}
