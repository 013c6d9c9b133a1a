/*
 * A per-topic event source. Handlers attach through the SubscribedMessageReceived event.
 * InvokeSubscribedMessageReceived wraps a topic and payload in event args and calls every attached
 * handler in order.
 */
using System;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;

namespace NorroZa.Mqtt.Common.MessageControllers;

public class MqttNorroZaSubscriber : INorroZaSubscriber
{
    /// <summary>
    /// Backing field for the explicit event accessors; it is null while no handler is attached.
    /// </summary>
    private EventHandler<SubscribeMessageReceivedEventArgs> _subscribedMessageReceivedDelegate;

    public event EventHandler<SubscribeMessageReceivedEventArgs> SubscribedMessageReceived
    {
        add { _subscribedMessageReceivedDelegate += value; }
        remove { _subscribedMessageReceivedDelegate -= value; }
    }

    public string Topic { get; }

    public MqttNorroZaSubscriber(string topic)
    {
        Topic = topic;
    }

    public void InvokeSubscribedMessageReceived(string topic, byte[] payloadAsByteArray)
    {
        OnSubscribedMessageReceived(topic, payloadAsByteArray);
    }

    public Delegate[] GetSubscriptionDelegates()
    {
        // Returns an empty array rather than null when no handler is attached, so callers can
        // count or iterate the result without a check.
        return _subscribedMessageReceivedDelegate != null ? _subscribedMessageReceivedDelegate.GetInvocationList() : new Delegate[] {};
    }

    private void OnSubscribedMessageReceived(string topic, byte[] payloadAsByteArray)
    {
        var subscribeMessageReceivedEventArgs = new SubscribeMessageReceivedEventArgs(topic, payloadAsByteArray);
        _subscribedMessageReceivedDelegate?.Invoke(this, subscribeMessageReceivedEventArgs);
    }
}
