/*
 * Keeps a client-side, gap-free copy of a server's numbered event stream. Initialize subscribes to
 * live events and requests the full list. A live event is accepted only when its number equals the
 * next expected one. A gap, or an event that arrives before the list, triggers a new list request,
 * and the reply fills in what was missed. Both paths share _eventList and _nextExpected under a
 * lock on the list. Appends are capped at bufferSize and raise EventRaised once per appended
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Framework.Json.SystemText;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using Serilog;

namespace ServiceInteractions.Domain.ServiceTypes.Client;

public class EventDataObject<TEventType>
{
    public DateTimeOffset Time { get; set; }
    public TEventType Event { get; set; }
}

public class SequencedEventDataObject<TEventType>
{
    public int SequenceNumber { get; set; }
    public DateTimeOffset Time { get; set; }
    public TEventType Event { get; set; }
}

public class ClientServiceSequencedEvent<TEventType> : ClientServiceTypeBase
{
    private List<SequencedEventDataObject<TEventType>> _eventList = new List<SequencedEventDataObject<TEventType>>();
    /// <summary>
    /// -1 until a list reply arrives. After that it is one above the highest accepted number, or 1
    /// when the server reported an empty list.
    /// </summary>
    private int _nextExpected = -1;
    private int _bufferSize;
    public event EventHandler<SequencedEventDataObject<TEventType>> EventRaised;
    public event EventHandler EventQueueInitialized;

    /// <summary>
    /// Hands out a copy, so later appends or trimming do not alter a list a caller already holds.
    /// </summary>
    public List<SequencedEventDataObject<TEventType>> LastEvents => new List<SequencedEventDataObject<TEventType>>(_eventList);

    public ClientServiceSequencedEvent(string libraryName, string objectName, int bufferSize = 50) : base(libraryName, objectName)
    {
        _bufferSize = bufferSize;
    }

    #region UserFunctionsAndLogic

    public override void Initialize(IServiceClientCommunicator communicator)
    {
        _clientCommunicator = communicator;
        _clientCommunicator.Subscribe(LibraryName, ObjectName, EventReceived);
        // The "{}" request asks for the event list. Its reply goes to EventListReceived, which
        // moves _nextExpected off -1.
        _clientCommunicator.RequestResponse(LibraryName, ObjectName, "{}", EventListReceived);
        _clientCommunicator.ConnectionToNetworkStatusChanged += NetworkConnectionStatusChanged;
    }

    public void Refresh()
    {
        _clientCommunicator.RequestResponse(LibraryName, ObjectName, "{}", EventListReceived);
    }

    #endregion

    private void NetworkConnectionStatusChanged(object? sender, bool connected)
    {
        if (connected)
            Refresh();
    }

    private void EventReceived(string payload)
    {
        var eventObject = JsonSerializer.Deserialize<SequencedEventPayloadStructure<TEventType>>(payload, SystemTextOptions.Options);
        lock (_eventList)
        {
            if (_nextExpected == -1)
            {
                // normalerweise liegt das event NACH der Abfrage der eventList
                // daher Event verwerfen und sich melden das was nicht stimmt
                Log.Debug("SequencedServiceEvent {LibraryName}/{ObjectName} not initialized yet. Recovering existing data", LibraryName, ObjectName);
                Refresh();
                return;
            }

            // Example: with _nextExpected 5, an event numbered 7 means 5 and 6 were missed, so the
            // list is fetched again and nothing is appended.
            if (eventObject.SequenceNumber != _nextExpected)
            {
                // A repeat of the last stored event, with the same number and timestamp, is
                // dropped without a refresh.
                if (_eventList.Count > 0 && _eventList.Last().SequenceNumber == eventObject.SequenceNumber && _eventList.Last().Time == eventObject.Time)
                    return; // ignore doubled event

                Log.Information("SequencedServiceEvent {LibraryName}/{ObjectName} detected gap of events recovering missing data expected:{ExpectedSequence} received:{ReceivedSequence}", LibraryName, ObjectName, _nextExpected, eventObject.SequenceNumber);
                Refresh(); // event skipped, look for missed events
                return;
            }

            AddAndSendEvent(eventObject);
        }
    }

    private void EventListReceived(string payload)
    {
        lock (_eventList)
        {
            var list = JsonSerializer.Deserialize<List<SequencedEventPayloadStructure<TEventType>>>(payload, SystemTextOptions.Options);

            // An empty server list makes 1 the first expected number and leaves any stored events
            // untouched.
            if (list.Count == 0)
            {
                _nextExpected = 1;
                return;
            }

            // Example: if _nextExpected is 9 and the server list ends at 8, the client already has
            // everything.
            if (list.Last().SequenceNumber == _nextExpected - 1)
                return; // nothing to do we are uptodate equal highest sequence number

            // On the first fill, or when the local list is empty, the server's entries replace the
            // list wholesale. This raises EventQueueInitialized instead of EventRaised and does
            // not trim to bufferSize.
            if (_nextExpected == -1 || _eventList.Count == 0)
            {
                _eventList = list.Select(x => ConvertToApplicationDataObject(x)).ToList();
                _nextExpected = _eventList.Last().SequenceNumber + 1;
                EventQueueInitialized?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                var lastReceivedObject = _eventList.Last();
                // Finds the last local event in the server list by number and time, then appends
                // only what follows it. Example: the local last is 4 and the server sends 3
                // through 8, so 5 through 8 are appended. Without a match, every server item is
                // appended from index 0.
                var lastReceived = list.Find(x => x.SequenceNumber == lastReceivedObject.SequenceNumber && x.Time == lastReceivedObject.Time);
                var offsetIndex = 0;
                if (lastReceived != null)
                    offsetIndex = list.IndexOf(lastReceived) + 1;

                for (var i = offsetIndex; i < list.Count; i++)
                {
                    AddAndSendEvent(list[i]);
                }
            }
        }
        
    }

    private void AddAndSendEvent(SequencedEventPayloadStructure<TEventType> eventObject)
    {
        // Set first so the next live event is checked against this number plus one.
        _nextExpected = eventObject.SequenceNumber + 1;
        var convertedEvent = ConvertToApplicationDataObject(eventObject);
        _eventList.Add(convertedEvent);
        // Going past bufferSize drops the oldest entry. With the default of 50, the 51st event
        // removes index 0.
        if(_eventList.Count > _bufferSize)
            _eventList.RemoveAt(0);
        EventRaised?.Invoke(this, convertedEvent);
    }

    private SequencedEventDataObject<TEventType> ConvertToApplicationDataObject(SequencedEventPayloadStructure<TEventType> payloadObject)
    {
        return new SequencedEventDataObject<TEventType>()
        {
            Time = payloadObject.Time,
            Event = payloadObject.Properties,
            SequenceNumber = payloadObject.SequenceNumber
        };
    }
}
