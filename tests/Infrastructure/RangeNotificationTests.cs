/*
 * Checks how the range notification service streams retained notifications. One application
 * publishes two notifications, and a second application started later on the same broker
 * subscribes to StreamChanges before UseRangeNotificationService. The test then compares the
 * inserts, updates and removes that the second application sees against what the first one
 * published.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using NorroZa.Mqtt.Infrastructure;
using NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;
using NorroZa.Mqtt.Infrastructure.Services;
using Telvedor.Common.UpdateMessage;
using Xunit;
using static FsaDataRecorderStyx.Tests.Infrastructure.InfrastructureTestHost;

namespace FsaDataRecorderStyx.Tests.Infrastructure;

public sealed class RangeNotificationTests : IAsyncLifetime
{
    private InfrastructureTestHost _host = null!;

    public async Task InitializeAsync() => _host = await StartAsync();

    public async Task DisposeAsync() => await _host.DisposeAsync();

    [Fact]
    public async Task RetainedNotifications_ComeOutOfTheStreamOnce_AndAgainOnlyWhenTheyChange()
    {
        var publisher = await _host.StartApplicationAsync(s => s.AddRangeNotificationService());
        var notifications = publisher.GetRequiredService<IRangeNotificationService>();
        await notifications.PublishMessage(new RangeUpdateAvailableMessage(true, "https://update.example"));
        await notifications.PublishMessage(new RangeHealthCheckMessage(2, "https://health.example"));

        // An application starting later gets the retained notifications from the broker.
        var late = await _host.StartApplicationAsync(s => s.AddRangeNotificationService());
        var lateNotifications = late.GetRequiredService<IRangeNotificationService>();
        var changes = new ConcurrentQueue<(UpdateMessageType Type, string SubTopic)>();
        // Subscribing before UseRangeNotificationService lets the retained messages appear as the
        // first changes.
        using var subscription = lateNotifications.StreamChanges().Subscribe(c => changes.Enqueue((c.Type, c.Item.SubTopic)));
        await late.UseRangeNotificationService();
        await Eventually(() => changes.Count == 2, "retained notifications streamed");
        // The two inserts can arrive in either order, so their subtopics are sorted before
        // comparing.
        Assert.Equal(
            new[] { RangeNotificationSubTopicConstants.RangeHealthCheckMessageTopic, RangeNotificationSubTopicConstants.RangeUpdateAvailableSubTopic },
            changes.Where(c => c.Type == UpdateMessageType.Insert).Select(c => c.SubTopic).Order());

        // The identical update message is expected to change nothing, the warning count going from
        // 2 to 3 to give an Update, and UpdateAvailable false to give a Remove.
        await notifications.PublishMessage(new RangeUpdateAvailableMessage(true, "https://update.example"));
        await notifications.PublishMessage(new RangeHealthCheckMessage(3, "https://health.example"));
        await notifications.PublishMessage(new RangeUpdateAvailableMessage(false));
        await Eventually(() => changes.Count >= 4, "changed notifications streamed");

        // Skip(2) must hold exactly these two changes, in publish order, which also shows that the
        // identical message added nothing.
        Assert.Equal(new[]
        {
            (UpdateMessageType.Update, RangeNotificationSubTopicConstants.RangeHealthCheckMessageTopic),
            (UpdateMessageType.Remove, RangeNotificationSubTopicConstants.RangeUpdateAvailableSubTopic),
        }, changes.Skip(2));
        Assert.Equal(3, ((RangeHealthCheckMessage)lateNotifications.GetLastMessage(RangeNotificationSubTopicConstants.RangeHealthCheckMessageTopic)).WarningCount);
        Assert.Equal(RangeNotificationSubTopicConstants.RangeHealthCheckMessageTopic, Assert.Single(lateNotifications.GetMessages()).SubTopic);
        // The removed notification is gone from GetMessages, yet GetLastMessage by type still
        // returns its last message, with UpdateAvailable false.
        Assert.False(lateNotifications.GetLastMessage<RangeUpdateAvailableMessage>().UpdateAvailable);
    }
}
