/*
 * Handle for an active subscription, holding its topic and the handler that receives its messages.
 */
using NorroZa.Common.Models;

namespace NorroZa.Common.Interfaces;

public interface IBravorioSubscription
{
    public string Topic { get; }

    public EventHandler<SubscribeMessageReceivedEventArgs> SubscribedMessageReceived { get; }
}
