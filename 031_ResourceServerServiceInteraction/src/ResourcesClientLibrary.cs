/*
 * Client side of the resource server's notifications, which subscribes to one change event per
 * ResourceType member plus a cache-flush event and a readiness state. The constructor creates
 * every channel and attaches its handler, and InitializeWithCommunicator must then be called to
 * bind them all to a communicator. Each incoming notification is re-raised through this class's
 * own .NET events with this instance as sender. Changes for every resource type arrive through the
 * single ResourceChanged event, so subscribers tell types apart by the contract's Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ResourceServer.Common.Models.Enums;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace ResourceServer.ServiceInteractionLibrary;

public class ResourcesClientLibrary
{
    /// <summary>
    /// Looks up the event whose ObjectName equals the enum member's name, returning null when none
    /// matches.
    /// </summary>
    public ClientServiceEvent<ResourceServerModelContract> this[ResourceType type] =>
        _events.Where(w => w.ObjectName == Enum.GetName(typeof(ResourceType), type)).FirstOrDefault();

    /// <summary>
    /// Capacity is the number of enum values, because the constructor adds one event per enum name.
    /// </summary>
    private readonly List<ClientServiceEvent<ResourceServerModelContract>> _events =
        new(Enum.GetValues(typeof(ResourceType)).Length);
    private readonly ClientServiceEvent<FlushCacheContract> _flushCacheEvent;
    private readonly ClientServiceState<ResourceServerReadyContract> _resourceServerReadyServiceState;

    public event EventHandler<ResourceServerModelContract> ResourceChanged;
    public event EventHandler<FlushCacheContract> FlushCache;
    public event EventHandler<ResourceServerReadyContract> ResourceServerReadinessChanged;

    public ResourcesClientLibrary()
    {
        foreach (string name in Enum.GetNames(typeof(ResourceType)))
        {
            ClientServiceEvent<ResourceServerModelContract> newEvent =
                new ClientServiceEvent<ResourceServerModelContract>(name.ToLower(), name);
            _events.Add(newEvent);
            newEvent.EventRaised += NewEventOnEventRaised;
        }

        _flushCacheEvent =
            new ClientServiceEvent<FlushCacheContract>("resourceServerCache", "resourceServerCache");
        _flushCacheEvent.EventRaised += NewFlushCacheEventOnEventRaised;

        _resourceServerReadyServiceState =
            new ClientServiceState<ResourceServerReadyContract>("resourceServerReady", "resourceServerReady");
        // The readiness channel is a state rather than an event, so its handler receives the
        // current State object.
        _resourceServerReadyServiceState.StateChanged += ResourceServerReadyServiceStateOnStateChanged;
    }

    private void ResourceServerReadyServiceStateOnStateChanged(
        object sender,
        StateChangeObject<ResourceServerReadyContract> e)
    {
        ResourceServerReadinessChanged?.Invoke(this, e.State);
    }

    private void NewFlushCacheEventOnEventRaised(object sender, EventDataObject<FlushCacheContract> e)
    {
        FlushCache?.Invoke(this, e.Event);
    }

    /// <summary>
    /// Shared by all per-type events; the original sender is replaced by this library.
    /// </summary>
    private void NewEventOnEventRaised(object sender, EventDataObject<ResourceServerModelContract> e)
    {
        ResourceChanged?.Invoke(this, e.Event);
    }

    /// <summary>
    /// Binds the per-type events, the flush event and the readiness state, in that order, to the
    /// given communicator.
    /// </summary>
    public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
    {
        foreach (ClientServiceEvent<ResourceServerModelContract> item in _events)
        {
            item.Initialize(communicator);
        }

        _flushCacheEvent.Initialize(communicator);

        _resourceServerReadyServiceState.Initialize(communicator);
    }
}
