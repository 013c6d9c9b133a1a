/*
 * An immutable pairing of a topic with the handler registered for it; this handle is what gets
 * passed back to Unsubscribe.
 */
using System;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;

namespace NorroZa.Mqtt.Common.Models;

public class BravorioSubscription : IBravorioSubscription
{
    public string Topic { get; }

    public EventHandler<SubscribeMessageReceivedEventArgs> SubscribedMessageReceived { get; }

    public BravorioSubscription(string topic, EventHandler<SubscribeMessageReceivedEventArgs> subscribedMessageReceived)
    {
        Topic = topic;
        SubscribedMessageReceived = subscribedMessageReceived;
    }
}
