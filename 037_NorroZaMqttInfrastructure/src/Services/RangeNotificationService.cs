/*
 * Keeps the latest range notification for each sub-topic, publishes new ones, and lets callers
 * attach typed handlers. The first SubscribeToRangeNotification call opens one wildcard
 * subscription to range/notification/#. Each incoming message is routed by its exact topic to a
 * deserializer, stored in _eventTable through SetLastMessage, and then raised on the matching
 * typed event. Every store snapshots the table before and after the write and passes both lists to
 * the collection comparer, which the constructor gave the same subject that StreamChanges returns.
 * Publishing serializes the message to JSON and sends it retained with at-most-once delivery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Text.Json;
using System.Threading.Tasks;
using Telvedor.Common.UpdateMessage;
using Serilog;
using NorroZa.Common;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;
using NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;
using Framework.Json.SystemText;

namespace NorroZa.Mqtt.Infrastructure.Services;

public class RangeNotificationService : IRangeNotificationService
{
    /// <summary>
    /// The same client serves both the publish path and the subscribe path below.
    /// </summary>
    private readonly IInfrastructureNorroZaClient _infrastructureNorroZaClient;
    private readonly IRangeNotificationCollectionComparer _collectionComparer;
    /// <summary>
    /// Set after the first wildcard subscription completes, so later calls to
    /// SubscribeToRangeNotification only attach handlers.
    /// </summary>
    private bool _subScribed;

    /// <summary>
    /// This single subject is handed to the comparer and returned as-is by StreamChanges, so
    /// observers see whatever is pushed into it.
    /// </summary>
    private readonly Subject<UpdateMessageArgs<IRangeNotificationMessage>> _subject =
        new Subject<UpdateMessageArgs<IRangeNotificationMessage>>();

    public RangeNotificationService(
        IInfrastructureNorroZaClient infrastructureNorroZaClient,
        IRangeNotificationCollectionComparer collectionComparer)
    {
        _infrastructureNorroZaClient = infrastructureNorroZaClient;
        _collectionComparer = collectionComparer;
        // Assigned before any subscription exists, so the comparer already holds the subject when
        // SetLastMessage first calls it.
        _collectionComparer.Subject = _subject;
    }

    /// <summary>
    /// Holds the last message for each sub-topic. Only SetLastMessage writes to it; both
    /// GetLastMessage overloads and GetMessages read it.
    /// </summary>
    private readonly Dictionary<string, IRangeNotificationMessage> _eventTable = new Dictionary<string, IRangeNotificationMessage>();

    /// <summary>
    /// Only the health-check event is public. The other two are private and can be reached only
    /// through SubscribeToRangeNotification.
    /// </summary>
    public event EventHandler<RangeHealthCheckMessage> RangeHealthCheckMessage;
    private event EventHandler<RangeUpdateAvailableMessage> RangeUpdateAvailable;
    private event EventHandler<RangeOpenClosedStatusMessage> RangeOpenClosedStatus;
    /// <summary>
    /// Returns null for any sub-topic not yet stored, including before the first message arrives. A
    /// null sub-topic makes ContainsKey throw ArgumentNullException.
    /// </summary>
    public IRangeNotificationMessage GetLastMessage(string subTopic)
    {
        if (!_eventTable.ContainsKey(subTopic))
        {
            return null;
        }

        return _eventTable[subTopic];
    }

    public TMessage GetLastMessage<TMessage>()
        where TMessage : IRangeNotificationMessage, new()
    {
        // The throwaway instance exists only to read its SubTopic, which is why new() is required.
        // For example, GetLastMessage<RangeUpdateAvailableMessage>() looks up
        // range/notification/rangeupdate/updateavailable.
        TMessage tmp = new TMessage();
        return (TMessage)GetLastMessage(tmp.SubTopic);
    }

    public IEnumerable<IRangeNotificationMessage> GetMessages(bool excludeEmptyMessages = true)
    {
        // Copying the values first makes the returned list a snapshot that later table writes do
        // not change.
        var returnList = _eventTable.Values.ToList();
        if (excludeEmptyMessages)
        {
            // Drops every message whose IsEmpty is true: zero warnings, a blank status or a false
            // update flag. For example, if the table holds a health check with WarningCount 0 and
            // an update flag of true, only the update message is returned.
            returnList = returnList.Where(x => !x.IsEmpty()).ToList();
        }
        return returnList;
    }
    public async Task<bool> PublishMessage<TMessage>(TMessage message)

        where TMessage : IRangeNotificationMessage
    {
        // Publishes to the message's own sub-topic with retain set, so the broker keeps it for
        // later subscribers. Nothing is stored locally here; the table changes only if a
        // subscribed instance receives the message on the wildcard topic.
        return await Publish(
            message.SubTopic,
            JsonSerializer.Serialize(message, SystemTextOptions.Options),
            retainFlag: true);
    }

    public IObservable<UpdateMessageArgs<IRangeNotificationMessage>> StreamChanges()
    {
        // Returns the subject itself, which does not replay, so subscribers get only the changes
        // pushed after they subscribe.
        return _subject;
    }

    /// <summary>
    /// Subscribes a handler to range notification messages such as
    /// RangeHealthCheckMessage, RangeUpdateAvailableMessage and RangeOpenClosedStatusMessage.
    /// </summary>
    public async Task SubscribeToRangeNotification<TMessage>(EventHandler<TMessage> handler) 
        where TMessage : IRangeNotificationMessage
    {
        // Only the first call subscribes, binding OnRangeNotification to that call's TMessage.
        // Routing inside it switches on topic alone, so that type argument does not limit which
        // messages are handled.
        if (!_subScribed)
        {
            // The # wildcard matches every topic below range/notification/, so this one
            // subscription covers all three message types.
            await Subscribe("range/notification/#", OnRangeNotification<TMessage>);
            // Set only after the await completes, so if Subscribe throws, the flag stays false and
            // the next call tries again.
            _subScribed = true;
        }

        // Handlers accumulate, so attaching the same handler twice makes it run twice for each
        // message.
        AddEvent(handler);
    }
    private void AddEvent<TMessage>(EventHandler<TMessage> handler)
        where TMessage : IRangeNotificationMessage
    {
        // The case is picked by a type pattern on the delegate. A handler for any other message
        // type matches no case and is not attached.
        switch (handler)
        {
            case EventHandler<RangeUpdateAvailableMessage>:
                RangeUpdateAvailable += handler as EventHandler<RangeUpdateAvailableMessage>;
                break;
            case EventHandler<RangeOpenClosedStatusMessage>:
                RangeOpenClosedStatus += handler as EventHandler<RangeOpenClosedStatusMessage>;
                break;
            case EventHandler<RangeHealthCheckMessage>:
                RangeHealthCheckMessage += handler as EventHandler<RangeHealthCheckMessage>;
                break;
        }
    }
    private TMessage GetMessageFromPayload<TMessage>(SubscribeMessageReceivedEventArgs args)
        where TMessage : IRangeNotificationMessage
    {
        try
        {
            // Uses the shared SystemTextOptions. A malformed or incompatible payload is logged at
            // Debug level and yields default, which is null for these classes.
            return JsonSerializer.Deserialize<TMessage>(args.Payload, SystemTextOptions.Options);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, $"Failed to deserialize Range Notification ({args.Topic}) {args.Payload}");
            return default;
        }
    }

    private void OnRangeNotification<TMessage>(object sender, SubscribeMessageReceivedEventArgs args)
        where TMessage : IRangeNotificationMessage
    {
        // Routing uses exact topic strings, so any other sub-topic under the wildcard is ignored
        // and never stored.
        switch (args.Topic)
        {
            case "range/notification/rangeopenclosedstatus":
                var rangeOpenClosedStatus = GetMessageFromPayload<RangeOpenClosedStatusMessage>(args);
                // Storing happens before raising the event, so a handler calling GetLastMessage
                // sees the new value. A failed deserialization gives null, which SetLastMessage
                // ignores but the event still receives.
                SetLastMessage(rangeOpenClosedStatus);
                RangeOpenClosedStatus?.Invoke(this, rangeOpenClosedStatus);
                break;
            case "range/notification/rangeupdate/updateavailable":
                var rangeUpdateAvailable = GetMessageFromPayload<RangeUpdateAvailableMessage>(args);
                SetLastMessage(rangeUpdateAvailable);
                RangeUpdateAvailable?.Invoke(this, rangeUpdateAvailable);
                break;
            case "range/notification/healthcheck":
                var rangeHealthCheck = GetMessageFromPayload<RangeHealthCheckMessage>(args);
                SetLastMessage(rangeHealthCheck);
                RangeHealthCheckMessage?.Invoke(this, rangeHealthCheck);
                break;
        }
    }


    /// <summary>
    /// Both Publish and Subscribe use at-most-once delivery (QoS 0), so a message lost in transit
    /// is not sent again.
    /// </summary>
    private async Task<bool> Publish(string topic, string payload, bool retainFlag)
    {
        return await _infrastructureNorroZaClient.Publish(topic: topic, payload 
            : payload, isRetainedMessage: retainFlag, qosLevel: QualityOfServiceLevel.AtMostOnce);
    }

    private async Task<IBravorioSubscription> Subscribe(string topic,
        EventHandler<SubscribeMessageReceivedEventArgs> messageReceivedEventHandler)
    {
        return await _infrastructureNorroZaClient.Subscribe(
            topic: topic,
            messageReceivedEventHandler: messageReceivedEventHandler,
            qosLevel: QualityOfServiceLevel.AtMostOnce);
    }

    private void SetLastMessage<TMessage>(TMessage message)
        where TMessage : IRangeNotificationMessage
    {
        // Taken before the null check and the write, this gives the comparer the table as it was
        // before this message.
        List<IRangeNotificationMessage> oldList = _eventTable.Values.ToList();
        string subTopic = message?.SubTopic;
        // A null message, such as one from a failed deserialization, has no sub-topic. It leaves
        // both the table and the comparer untouched.
        if (string.IsNullOrEmpty(subTopic))
        {
            return;
        }

        // Inserts or replaces, so each sub-topic holds at most one message: the most recent one
        // received.
        if (_eventTable.ContainsKey(subTopic))
        {
            _eventTable[subTopic] = message;
        }
        else
        {
            _eventTable.Add(subTopic, message);
        }

        List<IRangeNotificationMessage> newList = _eventTable.Values.ToList();
        // Blocking here finishes the comparison before the caller raises the event. A comparer
        // exception surfaces as an AggregateException and stops that event from being raised.
        _collectionComparer.CompareCollections(oldList, newList).Wait(); // Wait/synchronnc run
    }
}
