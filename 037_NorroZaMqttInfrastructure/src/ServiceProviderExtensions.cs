/*
 * Startup steps to run on a built service provider, after the registrations in
 * ServiceCollectionExtensions. Every method resolves the infrastructure client and awaits its
 * Initialization task before doing anything else, so nothing is subscribed until that task
 * completes, and a fault in it surfaces from these calls. The event methods then pass the caller's
 * handler to the matching subscribe method of the client. The range notification method instead
 * subscribes the range notification service to three message types. Each method throws
 * InvalidOperationException if a service it needs is not registered.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;
using NorroZa.Mqtt.Infrastructure.Models.EventArgs;
using NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;
using NorroZa.Mqtt.Infrastructure.Services;

namespace NorroZa.Mqtt.Infrastructure
{
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// Use this when no event subscription is wanted; it only waits for the client to finish
        /// initialising.
        /// </summary>
        public static async Task UseInfrastructureNorroZa(this IServiceProvider serviceProvider)
        {
            var infrastructureMessageClient = serviceProvider.GetRequiredService<IInfrastructureNorroZaClient>();
            // The caller continues only after this task has completed.
            await infrastructureMessageClient.Initialization;
        }

        public static async Task UseInfrastructureNorroZaStyxTimeCommands(this IServiceProvider serviceProvider,
            EventHandler<StyxTimeCommandReceivedEventArgs> handler)
        {
            var infrastructureMessageClient = serviceProvider.GetRequiredService<IInfrastructureNorroZaClient>();
            await infrastructureMessageClient.Initialization;
            // The subscribe call is awaited too, so the returned task completes only after the
            // subscription task does.
            await infrastructureMessageClient.SubscribeToStyxTimeCommand(handler);
        }

        public static async Task UseInfrastructureNorroZaStyxShotCounterEvents(
            this IServiceProvider serviceProvider,
            EventHandler<StyxShotCounterReceivedEventArgs> handler)
        {
            var infrastructureMessageClient = serviceProvider.GetRequiredService<IInfrastructureNorroZaClient>();
            await infrastructureMessageClient.Initialization;
            await infrastructureMessageClient.SubscribeToStyxShotCounterReceived(handler);
        }

        public static async Task UseInfrastructureNorroZaTimezoneChangedEvent(
            this IServiceProvider serviceProvider,
            EventHandler<TimezoneChangedEventArgs> handler)
        {
            var infrastructureMessageClient = serviceProvider.GetRequiredService<IInfrastructureNorroZaClient>();
            await infrastructureMessageClient.Initialization;
            await infrastructureMessageClient.SubscribeToTimezoneChanged(handler);
        }

        public static async Task UseInfrastructureNorroZaDateTimeUtcChangedEvent(
            this IServiceProvider serviceProvider,
            EventHandler<DateTimeUtcChangedEventArgs> handler)
        {
            var infrastructureMessageClient = serviceProvider.GetRequiredService<IInfrastructureNorroZaClient>();
            await infrastructureMessageClient.Initialization;
            await infrastructureMessageClient.SubscribeToDateTimeUtcChanged(handler);
        }

        public static async Task UseInfrastructureNorroZaTimeJumpDetectedEvent(
            this IServiceProvider serviceProvider,
            EventHandler<TimeJumpDetectedEventArgs> handler)
        {
            var infrastructureMessageClient = serviceProvider.GetRequiredService<IInfrastructureNorroZaClient>();
            await infrastructureMessageClient.Initialization;
            await infrastructureMessageClient.SubscribeToTimeJumpDetected(handler);
        }

        public static async Task UseRangeNotificationService(this IServiceProvider serviceProvider)
        {
            var infrastructureMessageClient = serviceProvider.GetRequiredService<IInfrastructureNorroZaClient>();
            await infrastructureMessageClient.Initialization;

            // Needs AddRangeNotificationService at registration time; without it this throws, but
            // only after the client has already been initialised.
            var rangeNotificationService = serviceProvider.GetRequiredService<IRangeNotificationService>();
            // Each handler discards its arguments, so any effect of these three calls comes from
            // the subscriptions made inside the service, not from the callbacks. The calls run in
            // sequence, each awaited before the next starts.
            await rangeNotificationService.SubscribeToRangeNotification<RangeUpdateAvailableMessage>((_, _) => {});
            await rangeNotificationService.SubscribeToRangeNotification<RangeOpenClosedStatusMessage>((_, _) => {});
            await rangeNotificationService.SubscribeToRangeNotification<RangeHealthCheckMessage>((_, _) => {});
        }
        
    }
}
