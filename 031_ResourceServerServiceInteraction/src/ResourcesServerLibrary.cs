/*
 * Server-side counterpart of the client library, publishing per-ResourceType change events, a
 * cache-flush event and a readiness state under the same names. The constructor creates every
 * channel, and InitializeWithCommunicator binds them to a communicator before anything is fired.
 * Callers raise changes through the indexer and update readiness through ResourceServerReadyState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ResourceServer.Common.Models.Enums;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace ResourceServer.ServiceInteractionLibrary;

public class ResourcesServerLibrary
{
    /// <summary>
    /// Returns null when no event's ObjectName equals the enum member's name.
    /// </summary>
    public ServerServiceEvent<ResourceServerModelContract> this[ResourceType type] =>
        events.Where(w => w.ObjectName == Enum.GetName(typeof(ResourceType), type)).FirstOrDefault();

    private readonly List<ServerServiceEvent<ResourceServerModelContract>> events =
        new(Enum.GetValues(typeof(ResourceType)).Length);
    public ServerServiceEvent<FlushCacheContract> FlushCache;
    public ServerServiceState<ResourceServerReadyContract> ResourceServerReadyState;

    public ResourcesServerLibrary()
    {
        foreach (string name in Enum.GetNames(typeof(ResourceType)))
        {
            events.Add(new ServerServiceEvent<ResourceServerModelContract>(name.ToLower(), name));
        }

        // Channel names match the client library's flush event.
        FlushCache = new ServerServiceEvent<FlushCacheContract>("resourceServerCache", "resourceServerCache");

        ResourceServerReadyState =
            new ServerServiceState<ResourceServerReadyContract>("resourceServerReady", "resourceServerReady");
    }

    public void FlushClientCache()
    {
        // Sends an empty flush contract stamped with the current local time.
        FlushCache.FireEvent(new FlushCacheContract(), DateTimeOffset.Now);
    }

    public void InitializeWithCommunicator(IServiceServerCommunicator communicator)
    {
        foreach (ServerServiceEvent<ResourceServerModelContract> item in events)
        {
            item.Initialize(communicator);
        }

        FlushCache.Initialize(communicator);

        // Readiness starts as not ready; setting it true later is up to callers.
        ResourceServerReadyState.Initialize(communicator, new ResourceServerReadyContract { Ready = false });
    }
}
