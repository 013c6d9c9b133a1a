/*
 * Resolves the registered client and awaits its Initialization task, so startup waits for it.
 * Without AddKanopusNorroZa, GetRequiredService throws.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using NorroZa.Mqtt.Kanopus.KanopusClient;

namespace NorroZa.Mqtt.Kanopus
{
    public static class ServiceProviderExtensions
    {
        public static async Task UseKanopusNorroZa(this IServiceProvider serviceProvider)
        {
            var client = serviceProvider.GetRequiredService<IKanopusNorroZaClient>();
            await client.Initialization!;
        }
    }
}
