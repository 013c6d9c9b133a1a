/*
 * Contract for a topic-based messaging client: publish string or byte payloads, optionally
 * retained and at a chosen quality-of-service level, subscribe handlers and unsubscribe them
 * through the returned handle, and build requesters and responders. Connectivity is exposed as a
 * flag plus a change event, and callers can await Initialization.
 */
using NorroZa.Common.Models;

namespace NorroZa.Common.Interfaces;

public interface INorroZaClient
{
    bool Connected { get; }

    event EventHandler<bool> ConnectivityChanged;

    Task Initialization { get; }

    INorroZaRequester StandardRequester { get; }

    Task<IBravorioSubscription> Subscribe(string topic, EventHandler<SubscribeMessageReceivedEventArgs> messageReceivedEventHandler, QualityOfServiceLevel qosLevel = QualityOfServiceLevel.AtMostOnce);

    Task Unsubscribe(IBravorioSubscription subscription);

    Task<bool> Publish(string topic, string payload = "", bool isRetainedMessage = false, QualityOfServiceLevel qosLevel = QualityOfServiceLevel.AtMostOnce);

    Task<bool> Publish(string topic, byte[] payload, bool retainFlag);
    
    Task<bool> PublishRetained(string topic, string payload);
    
    Task<INorroZaResponder> CreateResponder(
        string topic, Func<string, Task<string>> requestEvaluation);
    
    /// <summary>
    /// This overload hands the evaluator the request's topic along with its serialized body.
    /// </summary>
    Task<INorroZaResponder> CreateResponder(
        string topic, Func<SerializedMqttRequestWithTopic, Task<string>> requestEvaluation);
        
    Task<INorroZaRequester> CreateRequester(string responseTopic);
}
