/*
 * Receives events published for one library/object pair. Initialize subscribes to that pair, and
 * each incoming JSON payload is deserialized and raised again as EventRaised, carrying the event
 * time and properties.
 */
using System;
using Framework.Json.SystemText;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using System.Text.Json;

namespace ServiceInteractions.Domain.ServiceTypes.Client;

public class ClientServiceEvent<TEventType>(
    string libraryName,
    string objectName)
    : ClientServiceTypeBase(libraryName, objectName)
{
    public event EventHandler<EventDataObject<TEventType>>? EventRaised;
    public override void Initialize(IServiceClientCommunicator communicator)
    {
        _clientCommunicator = communicator;
        // The listener is registered here, so nothing reaches this object before Initialize is
        // called.
        _clientCommunicator.Subscribe(LibraryName, ObjectName, EventReceived);
    }


    /// <summary>
    /// Runs once per received payload. If no handler is attached, the deserialized data is dropped.
    /// </summary>
    void EventReceived(string payload)
    {
        var eventPayload = JsonSerializer.Deserialize<EventPayloadStructure<TEventType>>(payload, SystemTextOptions.Options);
        EventRaised?.Invoke(this, new EventDataObject<TEventType>
                                  {
                                      Time = eventPayload.Time,
                                      Event = eventPayload.Properties
                                  });
    }
}
