/*
 * Wraps an MQTTnet managed client to provide topic publish/subscribe and a correlation-id based
 * request/reply scheme. The constructor builds the client options (decorators may adjust them) and
 * starts the client. It then starts the standard requester in the background; Initialization
 * completes when both have finished. Broker subscriptions are created only once per topic string.
 * Each incoming message is fanned out by OnAppMessage to every stored subscriber whose filter
 * matches. Requests register a TaskCompletionSource keyed by correlation id, which
 * SignalResponseForWaitingRequestTask completes when the reply arrives. Responders turn incoming
 * requests into replies on the request's ReplyTo topic.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using MQTTnet;
using System.Buffers;
using MQTTnet.Extensions.ManagedClient;
using Telvedor.ErrorHandling;
using Serilog;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;
using NorroZa.Mqtt.Common.Interfaces;
using NorroZa.Mqtt.Common.MessageControllers;
using NorroZa.Mqtt.Common.MessageControllers.Models;
using NorroZa.Mqtt.Common.Models;
using Framework.Json.SystemText;

namespace NorroZa.Mqtt.Common.BaseClient;

public abstract class MqttNorroZaClientBase : IMqttNorroZaClient
{
    #region Private Properties

    /// <summary>
    /// Awaited by every broker operation (publish, subscribe, unsubscribe), so calls made right
    /// after construction wait until the managed client has started instead of running against an
    /// unstarted client.
    /// </summary>
    private readonly Task _managedMqttClientStartTask;
    protected IManagedMqttClient ManagedMqttClient => _managedMqttClient;
    private readonly IManagedMqttClient _managedMqttClient;

    private readonly Task _standardRequesterInitializationTask;
    public INorroZaRequester StandardRequester
    {
        get
        {
            // Blocks the calling thread until the requester's subscription and the following delay
            // have finished. If setup faulted, GetResult rethrows that exception here.
            if (!_standardRequesterInitializationTask.IsCompleted)
            {
                _standardRequesterInitializationTask.GetAwaiter().GetResult();
            }

            return _standardRequester;
        }
    }

    private INorroZaRequester _standardRequester;

    /// <summary>
    /// Never null after construction; consulted in list order when options are built and on every
    /// connect and disconnect.
    /// </summary>
    private readonly List<IMqttDecorator> _mqttDecorators;

    private readonly string _host;
    private readonly int _port;

    /// <summary>
    /// Raised with the central error handler on each disconnect and cleared on each successful
    /// connect or received message, so it reflects the latest connection state.
    /// </summary>
    private readonly BravorioRaisedError _specificConnectionError;

    private readonly Guid _messagingClientId;
    private readonly string _messagingConnectionString;

    /// <summary>
    /// Completes only when both the client start and the standard requester setup have completed,
    /// and faults if either faults.
    /// </summary>
    public virtual Task Initialization { get; }

    #endregion

    #region Event Handling

    public event EventHandler<Exception> DisconnectedEvent;

    /// <summary>
    /// Reports the managed client's live state; it can change at any time as the client reconnects.
    /// </summary>
    public bool Connected => ManagedMqttClient.IsConnected;

    public event EventHandler<bool> ConnectivityChanged; 

    #endregion

    #region Protected Fields

    /// <summary>
    /// One subscriber per exact topic filter string; several handlers for the same filter share it
    /// and a single broker subscription.
    /// </summary>
    protected readonly ConcurrentDictionary<string, INorroZaSubscriber> TopicSubscribers = new();
    /// <summary>
    /// Keyed by correlation id; an entry lives from PublishAndAddRequest until a matching reply,
    /// RemoveRequest or Dispose removes it.
    /// </summary>
    protected readonly ConcurrentDictionary<string, RequestWaitingForReply> RequestWaitingForReply = new();
    
    #endregion

    #region Construction

    protected MqttNorroZaClientBase(string host, int port, int? keepAlivePeriodInS, List<IMqttDecorator> mqttDecorators, BravorioRaisedError expectedConnectionErrorIfNoConnectionIsPossible)
    {
        _host = host;
        _port = port;
        _mqttDecorators = mqttDecorators ?? new List<IMqttDecorator>();
        _specificConnectionError = expectedConnectionErrorIfNoConnectionIsPossible;

        MqttClientFactory mqttFactory = new MqttClientFactory();
        _managedMqttClient = mqttFactory.CreateManagedMqttClient();

        _managedMqttClient.ApplicationMessageReceivedAsync += async e =>
        {
            await OnAppMessage(e);
            return;
        };
        _managedMqttClient.ConnectedAsync += async e =>
        {
            await OnConnected(e);
            return;
        };
        _managedMqttClient.ConnectingFailedAsync += async e =>
        {
            await OnConnectionFailed(e);
            return;
        };
        _managedMqttClient.DisconnectedAsync += async e =>
        {
            await OnDisconnect(e);
            return;
        };

        // Random per instance, so the standard response topic "responsetopic/<guid>" is unique to
        // this client.
        _messagingClientId = Guid.NewGuid();
        _messagingConnectionString = $"{host}:{port}";

        var options = new MqttClientOptionsBuilder()
            .WithTcpServer(host, port, AddressFamily.Unspecified)
            .WithClientId(_messagingClientId.ToString());

        // A null, zero or negative value leaves the library's default keep-alive in place.
        if (keepAlivePeriodInS.HasValue && keepAlivePeriodInS.Value > 0)
        {
            options.WithKeepAlivePeriod(TimeSpan.FromSeconds(keepAlivePeriodInS.Value));
        }

        // Decorators run after host, client id and keep-alive are set, so they can override those
        // settings.
        foreach (IMqttDecorator decorator in _mqttDecorators)
        {
            decorator.ConfigureMqttClientOptions(options);
        }

        var opts = new ManagedMqttClientOptionsBuilder()
            .WithClientOptions(options.Build())
            .Build();

        // This must be assigned before SetupStandardRequester runs, because the requester's
        // subscription awaits this task; in the reverse order it would await a null task and fail.
        _managedMqttClientStartTask = SetupManagedClient(opts);
        
        _standardRequesterInitializationTask = SetupStandardRequester();

        Initialization = Task.WhenAll(_managedMqttClientStartTask, _standardRequesterInitializationTask);
    }

    #endregion

    #region Private Functions
    
    /// <summary>
    /// Derived classes override this to label their log lines; LogPrefix then renders e.g.
    /// "[MqttNorroZaClientBase : broker:1883] -".
    /// </summary>
    protected virtual string MessagingClientAreaLogPrefix => "MqttNorroZaClientBase";
    
    private string LogPrefix => $"[{MessagingClientAreaLogPrefix} : {_messagingConnectionString}] -";

    /// <summary>
    /// The catch only sees exceptions thrown synchronously by StartAsync. A failure inside the
    /// returned task surfaces wherever the task is awaited, which in Publish means a false result.
    /// </summary>
    private Task SetupManagedClient(ManagedMqttClientOptions options)
    {
        try
        {
            return _managedMqttClient.StartAsync(options);
        }
        catch (Exception e)
        {
            Log.Logger.Error("Managed Mqtt Messaging Client setup failed: {Message}", e.Message);
            throw;
        }
    }

    private async Task SetupStandardRequester()
    {
        _standardRequester = await CreateRequester($"responsetopic/{_messagingClientId}");
        // Holds the initialization task, and thus StandardRequester and Initialization, open for a
        // further 1.1 seconds after the response topic subscription returns.
        await Task.Delay(1100);
    }

    /// <summary>
    /// True means the message was handed to the managed client's queue, not that the broker
    /// received it. Any failure, including a failed client start, is logged and reported as false.
    /// </summary>
    public async Task<bool> Publish(string topic, string payload = "", bool isRetainedMessage = false, QualityOfServiceLevel qosLevel = QualityOfServiceLevel.AtMostOnce)
    {
        MqttApplicationMessage applicationMessage = new MqttApplicationMessageBuilder()
            .WithTopic(topic)
            .WithPayload(payload)
            .WithQualityOfServiceLevel((MQTTnet.Protocol.MqttQualityOfServiceLevel)qosLevel)
            .WithRetainFlag(isRetainedMessage)
            .Build();

        try
        {
            Log.Logger.Debug("{Prefix} Publishing message on topic '{Topic}' and retain flag '{Flag}'", LogPrefix, topic, isRetainedMessage);
            await _managedMqttClientStartTask;
            await ManagedMqttClient.EnqueueAsync(applicationMessage);
            return true;
        }
        catch (Exception e)
        {
            Log.Logger.Error("Publish of message on topic '{Topic}' and retain flag '{Flag}' failed: {Message}", topic, isRetainedMessage, e.Message);
            return false;
        }
    }


    public Task<bool> PublishRetained(string topic, string payload)
    {
        return Publish(topic, payload, true);
    }

    /// <summary>
    /// No QoS is set here, so the builder's default level applies.
    /// </summary>
    public async Task<bool> Publish(string topic, byte[] payload, bool retainFlag)
    {
        MqttApplicationMessage applicationMessage = new MqttApplicationMessageBuilder()
            .WithTopic(topic)
            .WithPayload(payload)
            .WithRetainFlag(retainFlag)
            .Build();

        try
        {
            Log.Logger.Debug("{Prefix} Publishing message on topic '{Topic}' and retain flag '{Flag}'", LogPrefix, topic, retainFlag);
            await _managedMqttClientStartTask;
            await ManagedMqttClient.EnqueueAsync(applicationMessage);
            return true;
        }
        catch (Exception e)
        {
            Log.Logger.Error("Publish of message on topic '{Topic}' and retain flag '{Flag}' failed: {Message}", topic, retainFlag, e.Message);
            return false;
        }
    }

    /// <summary>
    /// The returned subscription carries the same handler delegate that is attached to the shared
    /// subscriber, which is what lets Unsubscribe detach exactly that handler later.
    /// </summary>
    public async Task<IBravorioSubscription> Subscribe(string topic, EventHandler<SubscribeMessageReceivedEventArgs> messageReceivedEventHandler, QualityOfServiceLevel qosLevel = QualityOfServiceLevel.AtMostOnce)
    {
        try
        {
            BravorioSubscription subscription = new BravorioSubscription(topic, messageReceivedEventHandler);
            await CreateSubscriber(topic, messageReceivedEventHandler, qosLevel);

            return subscription;
        }
        catch (Exception e)
        {
            Log.Logger.Error("Subscription to topic '{Topic}' failed: {Message}", topic, e.Message);
            throw;
        }
    }

    public async Task Unsubscribe(IBravorioSubscription subscription)
    {
        // A null subscription or a topic with no registered subscriber is logged and otherwise
        // ignored.
        if (subscription?.Topic == null || !TopicSubscribers.TryGetValue(subscription.Topic, out INorroZaSubscriber? subscriber))
        {
            Log.Logger.Debug("{Prefix} No subscription found", LogPrefix);
            return;
        }

        subscriber.SubscribedMessageReceived -= subscription.SubscribedMessageReceived;
        // The broker subscription is dropped only when the last handler is gone. For example, with
        // two subscriptions on "a/b", removing one keeps receiving; removing the second
        // unsubscribes at the broker and removes the subscriber.
        if (subscriber.GetSubscriptionDelegates().Length == 0)
        {
            Log.Logger.Debug("{Prefix} Unsubscribed last event handler -> removing subscription from broker for topic {Topic}", LogPrefix, subscription.Topic);
            await _managedMqttClientStartTask;
            await ManagedMqttClient.UnsubscribeAsync(subscription.Topic);
            if (!TopicSubscribers.TryRemove(subscription.Topic, out _))
            {
                Log.Logger.Warning("{Prefix} Failed to remove topicSubscriber for topic {Topic}", LogPrefix, subscription.Topic);
            }
        }
    }

    public async Task<INorroZaResponder> CreateResponder(string topic, Func<string, Task<string>> requestEvaluation)
    {
        IBravorioSubscription subscription = await Subscribe(topic, SubscriberOnSubscribedMessageReceived(requestEvaluation));

        return new MqttNorroZaResponder(this, subscription);
    }

    public async Task<INorroZaResponder> CreateResponder(string topic, Func<SerializedMqttRequestWithTopic, Task<string>> requestEvaluation)
    {
        IBravorioSubscription subscription = await Subscribe(topic, SubscriberOnSubscribedMessageReceived(requestEvaluation));

        return new MqttNorroZaResponder(this, subscription);
    }

    public async Task<INorroZaRequester> CreateRequester(string responseTopic)
    {
        IBravorioSubscription subscription = await Subscribe(responseTopic, SignalResponseForWaitingRequestTask);

        return new MqttNorroZaRequester(this, responseTopic, subscription);
    }

    /// <summary>
    /// The first call for a topic stores a new subscriber and subscribes at the broker with the
    /// given QoS. Later calls attach the handler to the stored subscriber without contacting the
    /// broker, so their QoS argument has no effect.
    /// </summary>
    private async Task<INorroZaSubscriber> CreateSubscriber(string topic, EventHandler<SubscribeMessageReceivedEventArgs> messageReceivedEventHandler = null, QualityOfServiceLevel qualityOfServiceLevel = QualityOfServiceLevel.AtMostOnce)
    {
        Log.Logger.Debug("{Prefix} Creating subscriber for topic: {Topic}", LogPrefix, topic);
        INorroZaSubscriber messagingSubscriber = new MqttNorroZaSubscriber(topic);
        messagingSubscriber.SubscribedMessageReceived += messageReceivedEventHandler;

        // When the topic is already present, the freshly built subscriber is discarded and the
        // handler goes onto the stored one instead.
        if (!TopicSubscribers.TryAdd(topic, messagingSubscriber))
        {
            if (messageReceivedEventHandler is not null)
            {
                TopicSubscribers[topic].SubscribedMessageReceived += messageReceivedEventHandler;
            }
            messagingSubscriber = TopicSubscribers[topic];
        }
        else
        {
            await _managedMqttClientStartTask;
            await ManagedMqttClient.SubscribeAsync(topic, (MQTTnet.Protocol.MqttQualityOfServiceLevel)qualityOfServiceLevel);
        }

        return messagingSubscriber;
    }

    /// <summary>
    /// The outer task finishes once the request is queued; the inner task finishes when a reply
    /// with the same correlation id arrives, or is canceled by Dispose.
    /// </summary>
    public async Task<Task<NorroZaResponse>> PublishAndAddRequest(string topic, MqttRequestWithRequestInfo requestWithRequestInfo, QualityOfServiceLevel qualityOfServiceLevel)
    {
        var messageBody = JsonSerializer.Serialize(requestWithRequestInfo, SystemTextOptions.Options);

        var mqttApplicationMessage = new MqttApplicationMessageBuilder()
            .WithTopic(topic)
            .WithPayload(messageBody)
            .WithQualityOfServiceLevel((MQTTnet.Protocol.MqttQualityOfServiceLevel)qualityOfServiceLevel)
            .Build();

        // Continuations run asynchronously, so a caller awaiting the reply does not resume inline
        // on the MQTT receive path that calls TrySetResult.
        var messageResponseCompletionSource = new TaskCompletionSource<NorroZaResponse>(TaskCreationOptions.RunContinuationsAsynchronously);
        // The entry is registered before enqueueing so that a very fast reply can still find it. A
        // correlation id already waiting makes the call throw without publishing anything.
        if (!RequestWaitingForReply.TryAdd(requestWithRequestInfo.CorrelationId, new RequestWaitingForReply(requestWithRequestInfo, messageResponseCompletionSource)))
        {
            throw new InvalidOperationException();
        }

        try
        {
            Log.Logger.Verbose("{Prefix} Publish message {Message}", LogPrefix, mqttApplicationMessage);

            await _managedMqttClientStartTask;
            await ManagedMqttClient.EnqueueAsync(mqttApplicationMessage);

            return messageResponseCompletionSource.Task;
        }
        catch (Exception e)
        {
            Log.Logger.Warning("NorroZa Failed to publish request: {Message}", e.Message);
            // Any publish failure, including a failed client start, is reported to the caller as
            // InvalidOperationException; only the message is logged.
            throw new InvalidOperationException();
        }
    }
    
    /// <summary>
    /// Removes the pending entry without completing or canceling its task; missing ids are a no-op.
    /// </summary>
    public void RemoveRequest(MqttRequestWithRequestInfo requestWithRequestInfo)
    {
        RequestWaitingForReply.TryRemove(requestWithRequestInfo.CorrelationId, out _);
    }

    /// <summary>
    /// Clears the connection error, hands the client to each decorator, then signals connectivity
    /// true.
    /// </summary>
    private Task OnConnected(MqttClientConnectedEventArgs mqttClientConnectedEventArgs)
    {
        Log.Logger.Debug("{Prefix} MqttClient successfully connected to broker {BrokerHost}:{BrokerPort}", LogPrefix, _host, _port);
        ClearConnectionErrors();

        foreach (IMqttDecorator decorator in _mqttDecorators)
        {
            decorator.OnConnected(_managedMqttClient);
        }

        ConnectivityChanged?.Invoke(this, true);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Only logs; the connection error is raised on disconnect, not on failed connection attempts.
    /// </summary>
    private Task OnConnectionFailed(ConnectingFailedEventArgs connectingFailedEventArgs)
    {
        Log.Logger.Debug("{Prefix} Mqtt Messaging Client Connection failed: {Message}", LogPrefix, connectingFailedEventArgs.Exception.Message);
        return Task.CompletedTask;
    }

    private void ClearConnectionErrors()
    {
        BravorioErrorHandler.GetInstance().ClearError(_specificConnectionError.BravorioErrorCode);
    }

    private Task OnDisconnect(MqttClientDisconnectedEventArgs mqttClientDisconnectedEventArgs)
    {
        if (mqttClientDisconnectedEventArgs.Exception != null)
        {
            Log.Logger.Debug("{Prefix} Mqtt Messaging Client disconnected with exception. Reason code {Code} - message: {Message}", LogPrefix, mqttClientDisconnectedEventArgs.Reason, mqttClientDisconnectedEventArgs.Exception?.Message);
        }
        else
        {
            Log.Logger.Debug("{Prefix} Mqtt Messaging Client disconnected with reason code {Code}", LogPrefix, mqttClientDisconnectedEventArgs.Reason);
        }

        // The DisconnectedEvent below carries a new exception built from this error's description,
        // not the library's disconnect exception.
        BravorioErrorHandler.GetInstance().RaiseError(_specificConnectionError, false);

        foreach (IMqttDecorator decorator in _mqttDecorators)
        {
            decorator.OnDisconnected(_managedMqttClient);
        }

        DisconnectedEvent?.Invoke(this, new Exception(_specificConnectionError.CustomDescription));
        ConnectivityChanged?.Invoke(this, false);
        return Task.CompletedTask;
    }

    private Task OnAppMessage(MqttApplicationMessageReceivedEventArgs e)
    {
        // Receiving any message counts as proof of connectivity and clears the connection error.
        ClearConnectionErrors();

        Log.Logger.Verbose("{Prefix} MqttClient received application message on topic {Topic} (QoS: {Qos}; Retain: {Retain}) with payload: {Payload}",
            LogPrefix,
            e.ApplicationMessage.Topic,
            e.ApplicationMessage.QualityOfServiceLevel,
            e.ApplicationMessage.Retain,
            e.ApplicationMessage.Payload.ToArray());

        //invoke message received event of the appropriate subscriber instance
        foreach (INorroZaSubscriber subscriber in TopicSubscribers.Values)
        {
            // Matching follows MQTT wildcard rules, so one message can reach several subscribers;
            // "sensors/1/temp" matches both "sensors/+/temp" and "sensors/#".
            if (MqttTopicFilterComparer.Compare(e.ApplicationMessage.Topic, subscriber.Topic) == MqttTopicFilterCompareResult.IsMatch)
            {
                // Each subscriber gets a copy of exactly the payload bytes.
                subscriber.InvokeSubscribedMessageReceived(e.ApplicationMessage.Topic, e.ApplicationMessage.Payload.ToArray());
            }
        }

        return Task.CompletedTask;
    }
    #endregion

    #region Message Controller Handling

    /// <summary>
    /// The returned handler unwraps the request envelope, passes only its serialized request to the
    /// evaluator, and publishes the result non-retained to ReplyTo under the same correlation id.
    /// Any exception is logged and swallowed, so no reply is sent and the requester keeps waiting.
    /// </summary>
    private EventHandler<SubscribeMessageReceivedEventArgs> SubscriberOnSubscribedMessageReceived(Func<string, Task<string>> requestEvaluation)
    {
        EventHandler<SubscribeMessageReceivedEventArgs> subscriberEventHandler = async (_, eventArgs) =>
        {
            try
            {
                MqttRequestWithRequestInfo? requestWithRequestInfo = JsonSerializer.Deserialize<MqttRequestWithRequestInfo>(eventArgs.Payload, SystemTextOptions.Options);
                string responsePayload = await requestEvaluation.Invoke(requestWithRequestInfo?.SerializedMqttRequest);
                var response = new NorroZaResponse(requestWithRequestInfo?.CorrelationId, responsePayload);
                await Publish(requestWithRequestInfo?.ReplyTo, JsonSerializer.Serialize(response, SystemTextOptions.Options), false);
            }
            catch (Exception e)
            {
                Log.Logger.Warning("SubscriberOnSubscribedMessageReceived excepted: {Message}", e.Message);
            }
        };

        return subscriberEventHandler;
    }

    /// <summary>
    /// Same flow as the string overload, but the evaluator also receives the actual message topic,
    /// which can differ from the subscribed filter when that filter contains wildcards.
    /// </summary>
    private EventHandler<SubscribeMessageReceivedEventArgs> SubscriberOnSubscribedMessageReceived(Func<SerializedMqttRequestWithTopic, Task<string>> requestEvaluation)
    {
        EventHandler<SubscribeMessageReceivedEventArgs> subscriberEventHandler = async (_, eventArgs) =>
        {
            try
            {
                MqttRequestWithRequestInfo? requestWithRequestInfo = JsonSerializer.Deserialize<MqttRequestWithRequestInfo>(eventArgs.Payload, SystemTextOptions.Options);
                SerializedMqttRequestWithTopic requestWithTopic = new SerializedMqttRequestWithTopic()
                {
                    Topic = eventArgs.Topic,
                    SerializedMqttRequest = requestWithRequestInfo?.SerializedMqttRequest
                };
                string responsePayload = await requestEvaluation.Invoke(requestWithTopic);
                var response = new NorroZaResponse(requestWithRequestInfo?.CorrelationId, responsePayload);
                await Publish(requestWithRequestInfo?.ReplyTo, JsonSerializer.Serialize(response, SystemTextOptions.Options), false);
            }
            catch (Exception e)
            {
                Log.Logger.Warning("SubscriberOnSubscribedMessageReceived excepted: {Message}", e.Message);
            }
        };

        return subscriberEventHandler;
    }

    /// <summary>
    /// Handles every message on a requester's response topic. Invalid JSON is logged and dropped. A
    /// reply whose correlation id is null or unknown is ignored.
    /// </summary>
    private void SignalResponseForWaitingRequestTask(object sender, SubscribeMessageReceivedEventArgs e)
    {
        var rawMessage = "";
        NorroZaResponse? norroZaResponse;
        RequestWaitingForReply requestWaitingForReply;

        try
        {
            rawMessage = e.Payload;
            norroZaResponse = JsonSerializer.Deserialize<NorroZaResponse>(rawMessage, SystemTextOptions.Options);
        }
        catch (Exception ex)
        {
            Log.Logger.Warning("Failed to deserialize response into MqttResponse {ResponseString} - reason: {Message}", rawMessage, ex.Message);

            return;
        }

        // Removing before completing means each pending request is completed at most once; a
        // duplicate reply finds no entry and is ignored.
        if (!RequestWaitingForReply.TryRemove(norroZaResponse?.CorrelationId ?? string.Empty, out requestWaitingForReply))
        {
            Log.Logger.Debug("{Prefix} Failed to find correlation id {CorrelationId} in cached requests -> ignore reply", LogPrefix, norroZaResponse?.CorrelationId);
            return;
        }

        if (!requestWaitingForReply.MqttResponseTaskCompletionSource.TrySetResult(norroZaResponse))
        {
            Log.Logger.Warning("Failed to set result of request with correlation id {CorrelationId}", norroZaResponse?.CorrelationId);
        }
    }

    #endregion

    /// <summary>
    /// Every still pending reply task is canceled, so awaiting callers see a cancellation. The
    /// managed client is then disposed; subscriptions are not unsubscribed first.
    /// </summary>
    public void Dispose()
    {
        Log.Logger.Warning("Disposing MqttNorroZaClient");
        foreach (var requestWaitingForReply in RequestWaitingForReply)
        {
            if (!requestWaitingForReply.Value.MqttResponseTaskCompletionSource.TrySetCanceled())
            {
                Log.Warning("Failed to set response tcs to canceled");
            }
        }

        RequestWaitingForReply.Clear();
        ManagedMqttClient.Dispose();
    }
}
