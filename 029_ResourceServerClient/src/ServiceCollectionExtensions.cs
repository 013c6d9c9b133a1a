/*
 * Registers the resource server clients with dependency injection. AddResourceServerClient runs
 * the caller's callback on a new options object, adds HTTP client factory support, and schedules a
 * Quartz cache-cleanup job. It then passes the options to BuildAndRegister. That method validates
 * the options and registers the cache and the HTTP resources client as singletons. It adds the
 * MQTT notification client and the cache invalidation client only when AddNotificationClient was
 * called, and it registers the connectivity handler that was chosen. UseCachingInvalidationClient
 * resolves the invalidation client through GetRequiredService, so it throws unless that client was
 * registered.
 */
namespace ResourceServer.Client;

using System;
using Caching;
using Services;
using Exceptions.Registration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Quartz;
using Serilog;

/// <summary>
/// Registration Methods for Resource Server Clients
/// </summary>
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers all Resource Server related Dependencies into the <see cref="IServiceCollection"/>
    /// </summary>
    /// <param name="serviceCollection">An instance of <see cref="IServiceCollection"/></param>
    /// <param name="optionsConfiguration">An <see cref="Action{T}"/> to configure the needed parameters. <see cref="IResourceServerClientRegistrationOptions"/> is for configuration</param>
    /// <returns>Returns the given <see cref="IServiceCollection"/></returns>
    public static IServiceCollection AddResourceServerClient(this IServiceCollection serviceCollection
        , Action<IResourceServerClientRegistrationOptions> optionsConfiguration)
    {
        var configuredOptions = new ResourceServerClientRegistrationOptions ();
        // The callback runs to completion before validation, so validation sees the final option
        // values.
        optionsConfiguration(configuredOptions);
        
        AddResourceServerClientCoreDependencies(serviceCollection);
        serviceCollection.AddTransient<CleanupCacheJob>();
        serviceCollection.AddQuartz(q =>
        {
            // The first run is at midnight today, after which the job repeats every 24 hours with
            // no end.
            q.ScheduleJob<CleanupCacheJob>(trigger => 
                trigger.WithIdentity("CleanupCache","ResourceServerClient")
                    .StartAt(DateBuilder.TodayAt(0,0,0))
                    .WithSimpleSchedule(x => x.WithIntervalInHours(24).RepeatForever())
                );
        });
        
        serviceCollection.AddQuartzHostedService();
        return serviceCollection.BuildAndRegister(configuredOptions);
    }
    
    private static IServiceCollection BuildAndRegister(this IServiceCollection serviceCollection, IResourceServerClientRegistrationOptions options)
    {
        if (options is not ResourceServerClientRegistrationOptions resourceSetup)
        {
            Log.Error("Resource Server Client options can't be casted from IResourceServerClientRegistrationOptions to ResourceServerClientRegistrationOptions");
            return serviceCollection;
        }
        
        // Throws before any client is registered, which stops a half-configured container from
        // being built.
        ValidateBeforeRegistration(resourceSetup);
        AddResourceServerClientCoreDependencies(serviceCollection);

        serviceCollection.AddSingleton<IGenericResourceCache, GenericResourceCache>();
        // This client's constructor needs IResourceServerClientConnectivityHandler, which the
        // switch below registers.
        serviceCollection.AddSingleton<IResourceServerResourcesClient, ResourceServerResourcesHttpClient>();

        // With the default level, ResourcesClientOnly, only the cache and the HTTP client are
        // registered.
        if (resourceSetup.RegistrationLevel == ResourceServerClientRegistrationOptions.RegistrationLevels.ResourcesAndNotificationClient)
        {
            serviceCollection.AddSingleton<IResourceServerNotificationClient, ResourceServerMqttNotificationClient>();
            // Registered in the same step as the notification client, so both are either present
            // or absent.
            serviceCollection.AddSingleton<ICacheInvalidationClient, CacheInvalidationClient>();
        }

        if (!resourceSetup.ConnectivityHandlerType.HasValue)
        {
            return serviceCollection;
        }

        switch (resourceSetup.ConnectivityHandlerType.Value)
        {
            case ResourceServerClientRegistrationOptions.ConnectivityHandlerTypes.Default:
                serviceCollection.AddSingleton<IResourceServerClientConnectivityHandler
                    , ResourceServerClientDefaultConnectivityHandler>();
                break;
            case ResourceServerClientRegistrationOptions.ConnectivityHandlerTypes.BravorioErrorHandlerBased:
                serviceCollection.AddSingleton<IResourceServerClientConnectivityHandler
                    , ResourceServerBravorioErrorBasedClientConnectivityHandler>();
                break;
            case ResourceServerClientRegistrationOptions.ConnectivityHandlerTypes.Custom:
                // Registered by runtime Type because the handler type is only known from the
                // options. The where constraint on UseCustomConnectivityErrorHandler makes sure it
                // implements the interface.
                serviceCollection.AddSingleton(typeof(IResourceServerClientConnectivityHandler)
                    ,resourceSetup.CustomConnectivityHandlerType!);
                break;
        }

        return serviceCollection;
    }
    
    /// <summary>
    /// Uses the <see cref="ICacheInvalidationClient"/> to subscribe the resources to event of the resource server
    /// </summary>
    /// <param name="serviceProvider">An instance of <see cref="IServiceProvider"/></param>
    /// <returns>Returns an <see cref="ICacheInvalidationClient"/>></returns>
    public static ICacheInvalidationClient UseCachingInvalidationClient(this IServiceProvider serviceProvider) =>
        serviceProvider.GetRequiredService<ICacheInvalidationClient>();

    /// <summary>
    /// The Use* methods each overwrite ConnectivityHandlerType, so the last call wins. For example,
    /// calling UseCustomConnectivityErrorHandler&lt;T&gt;() and then
    /// UseDefaultConnectivityErrorHandler() passes validation and registers the default handler,
    /// while the stored custom type is ignored.
    /// </summary>
    private static void ValidateBeforeRegistration(ResourceServerClientRegistrationOptions options)
    {
        // Having no handler is an error because the HTTP resources client cannot be built without
        // one.
        if (!options.ConnectivityHandlerType.HasValue)
        {
            throw new ResourceServerClientConnectivityHandlerNotSpecifiedException();
        }

        // Custom requires a type; UseCustomConnectivityErrorHandler sets both values together.
        if (options is { ConnectivityHandlerType: ResourceServerClientRegistrationOptions.ConnectivityHandlerTypes.Custom
        , CustomConnectivityHandlerType: null })
        {
            throw new ResourceServerClientConnectivityHandlerCustomTypeNotSpecifiedException();
        }
    }

    private static void AddResourceServerClientCoreDependencies(this IServiceCollection serviceCollection)
    {
        // Provides the IHttpClientFactory that the HTTP resources client is built from.
        serviceCollection.AddHttpClient();
    }
}
