/*
 * Extension that resolves the messaging client from the service provider and switches on its
 * warning about range log levels. When no client is registered, it logs a warning and does nothing
 * else.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;

namespace NorroZa.Mqtt.Infrastructure.RangeLogLevel;

public static class ServiceProviderExtensions
{
    public static void WarnOnRangeLogLevelBelowMaximum(this IServiceProvider serviceProvider)
    {
        // GetService returns null rather than throwing when the service is not registered, which
        // the check below relies on.
        var messagingClient = serviceProvider.GetService<IInfrastructureNorroZaClient>();
        if (messagingClient == null)
        {
            Log.Warning("No InfrastructureMessagingClient defined");
            return;
        }

        messagingClient.ActivateWarnOnRangeLogLevelTooExplicit();
    }
}
