/*
 * Reads, publishes and streams range notification messages. Stored messages are queried all at
 * once, by sub-topic or by type, and changes arrive through an observable of update messages.
 * Subscriptions take typed handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;

namespace NorroZa.Mqtt.Infrastructure.Services;

public interface IRangeNotificationService
{
    IEnumerable<IRangeNotificationMessage> GetMessages(bool excludeEmptyMessages = true);

    IRangeNotificationMessage GetLastMessage(string subTopic);

    /// <summary>
    /// The new() constraint lets implementations construct a TMessage with no arguments.
    /// </summary>
    TMessage GetLastMessage<TMessage>()
        where TMessage : IRangeNotificationMessage, new();

    Task<bool> PublishMessage<TMessage>(TMessage message)
        where TMessage : IRangeNotificationMessage;
    IObservable<Telvedor.Common.UpdateMessage.UpdateMessageArgs<IRangeNotificationMessage>> StreamChanges();

    Task SubscribeToRangeNotification<TMessage>(EventHandler<TMessage>? handler)
        where TMessage : IRangeNotificationMessage;
}
