/*
 * Subscriber bound to one topic, exposing a message event that can be raised from a topic and raw
 * byte payload, and returning its attached handlers as delegates.
 */
using NorroZa.Common.Models;

namespace NorroZa.Common.Interfaces;

public interface INorroZaSubscriber
{
    public string Topic { get; }
    public event EventHandler<SubscribeMessageReceivedEventArgs> SubscribedMessageReceived;
    public void InvokeSubscribedMessageReceived(string topic, byte[] payloadAsByteArray);
    public Delegate[] GetSubscriptionDelegates();
}
