/*
 * Registers IRangeInformationClient as a typed HttpClient client, so the container builds
 * RangeInformationClient with an HttpClient whose base address comes from the settings. The
 * parameterless overload passes a new settings object, so that object's default URL applies.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using RangeConfigurator.RangeInformationClient.ProjectSettings;

namespace RangeConfigurator.RangeInformationClient
{
    public static class ServiceCollectionExtensions
    {
        public static void AddRangeInformationClient(this IServiceCollection serviceCollection)
        {
            AddRangeInformationClient(serviceCollection, new RangeInformationClientSettings());
        }
        
        public static void AddRangeInformationClient(this IServiceCollection serviceCollection, RangeInformationClientSettings rangeInformationClientSettings)
        {
            serviceCollection.AddHttpClient<IRangeInformationClient, RangeInformationClient>(client =>
            {
                // Runs whenever a client is built, so a URL that is not absolute makes the Uri
                // constructor throw at that point, not at registration.
                client.BaseAddress = new Uri(rangeInformationClientSettings.RangeConfiguratorUrl);
            });
        }
    }
}
