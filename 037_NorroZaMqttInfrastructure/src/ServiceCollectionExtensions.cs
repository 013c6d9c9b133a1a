/*
 * Registers this library's infrastructure services in a dependency injection container. There are
 * three entry points: a full setup, a reduced setup for simple applications, and an optional range
 * notification layer that sits on top of the client. The full setup needs the host to register a
 * MAC address resolver and a service information resolver first. It uses TryAdd, so an earlier
 * registration of the same service type is kept rather than replaced. The range notification layer
 * checks that the client is already registered, so it must be added after one of the setups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Framework.Json.SystemText;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Telvedor.Common.Exceptions;
using Telvedor.Common.Interfaces;
using Telvedor.Services.LanguagesAndTranslation;
using Telvedor.Settings;
using Telvedor.Settings.LogSettings;
using Telvedor.Settings.Models;
using Newtonsoft.Json.Schema;
using NorroZa.Mqtt.Common.Decorators;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;
using NorroZa.Mqtt.Infrastructure.Services;
using NorroZa.Mqtt.Infrastructure.Services.ServiceConnection;

namespace NorroZa.Mqtt.Infrastructure
{
    public static class ServiceCollectionExtensions
    {
        public static void AddInfrastructureNorroZa(this IServiceCollection serviceCollection)
        {
            // Only the registration descriptors are scanned, so the resolvers must already be in
            // the collection when this runs. What matters is the order of registration, not
            // whether the resolvers could actually be built.
            if (serviceCollection.All(x => x.ServiceType != typeof(IMacAddressResolver)))
                throw new NoMacAddressResolverDefinedException();

            if (serviceCollection.All(x => x.ServiceType != typeof(IServiceInformationResolver)))
                throw new NoServiceInformationResolverDefinedException();

            serviceCollection.AddServiceConnectionInformationStorage();


            serviceCollection.TryAddSingleton<IServiceDiscoveryMqttDecorator, ServiceDiscoveryMqttDecoratorDefault>();
            serviceCollection.TryAddSingleton<IInfrastructureNorroZaClient, InfrastructureNorroZaClient>();
            // The language identifier is not a separate object: it is resolved through the client
            // registration, so both interfaces are served by whatever that registration yields.
            serviceCollection.TryAddSingleton<ILanguageIdentifierProvider>(sp =>
                sp.GetRequiredService<IInfrastructureNorroZaClient>());
            serviceCollection.TryAddSystemTextJsonSerialization();
        }


        /// <summary>
        /// Add settings storage etc. 
        /// </summary>
        public static void AddNakedInfrastructureNorroZaForSimpleApplications(
            this IServiceCollection serviceCollection, string applicationName)
        {
            // Plain AddSingleton here, so calling this after AddInfrastructureNorroZa adds a
            // second decorator registration and the later one wins on single resolution.
            serviceCollection.AddSingleton<IServiceDiscoveryMqttDecorator, ServiceDiscoveryMqttDecoratorEmpty>();
            // The log behaviour and the settings storage are built now, at registration time, and
            // registered as ready instances, so every resolution returns these same objects.
            var logBehaviour = new LogBehaviour(new LogSettings());
            serviceCollection.AddSingleton<ILogBehaviour>(logBehaviour);
            var settingsStorage = new TelvedorSettingsStorage(".", new object(), (JSchema) null!,
                new List<SettingUsageBehaviourPolicy>(), logBehaviour);

            serviceCollection.AddSingleton<ITelvedorSettingsStorage>(settingsStorage);

            // Unlike the full setup, this uses plain AddSingleton, so calling both setups in this
            // order also adds a second storage registration.
            serviceCollection
                .AddSingleton<IServiceConnectionInformationStorage, ServiceConnectionInformationStorage>();
            // No resolver checks are done on this path, even though it registers the same client
            // type as the full setup.
            serviceCollection.TryAddSingleton<IInfrastructureNorroZaClient, InfrastructureNorroZaClient>();
        }


        public static void AddRangeNotificationService(
            this IServiceCollection serviceCollection)
        {
            // Throws InvalidOperationException unless the client was registered earlier, typically
            // through AddInfrastructureNorroZa.
            serviceCollection.ThrowIfInfrastructureNorroZaClientNotRegistered();
            serviceCollection.TryAddSingleton<IRangeNotificationCollectionComparer, RangeNotificationCollectionComparer>();
            serviceCollection.TryAddSingleton<IRangeNotificationService, RangeNotificationService>();
        }


        public static IServiceCollection AddServiceConnectionInformationStorage(
            this IServiceCollection serviceCollection)
        {
            // An existing storage registration is left in place, and the collection is returned so
            // calls can be chained.
            serviceCollection
                .TryAddSingleton<IServiceConnectionInformationStorage, ServiceConnectionInformationStorage>();
            return serviceCollection;
        }


        public static void ThrowIfInfrastructureNorroZaClientNotRegistered(
            this IServiceCollection serviceCollection)
        {
            // Matches on service type alone, so an instance, factory or implementation-type
            // registration all satisfy the check.
            if (serviceCollection.All(x => x.ServiceType != typeof(IInfrastructureNorroZaClient)))
                throw new InvalidOperationException("IInfrastructureNorroZaClient not defined in DI");
        }
    }
}
