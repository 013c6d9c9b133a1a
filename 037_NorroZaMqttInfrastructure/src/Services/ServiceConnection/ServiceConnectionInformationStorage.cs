/*
 * Thread-safe store of the latest connection status for each device MAC address and service-name
 * filter pair. Each update overwrites the entry for its pair, and reads return only the
 * ClientConnectionStatus part of the stored arguments.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Linq;
using NorroZa.Common;
using NorroZa.Mqtt.Common.Models;

namespace NorroZa.Mqtt.Infrastructure.Services.ServiceConnection;

public class ServiceConnectionInformationStorage : IServiceConnectionInformationStorage
{
    private readonly ConcurrentDictionary<ConnectionStatusCompositeKey, ConnectionStatusUpdateReceivedEventArgs> _statuses = new ConcurrentDictionary<ConnectionStatusCompositeKey, ConnectionStatusUpdateReceivedEventArgs>();

    public void HandleConnectionStatusUpdate(ConnectionStatusUpdateReceivedEventArgs args)
    {
        // The MAC address fills the key's serial-number slot. A null or empty MAC or filter makes
        // the key constructor throw, so nothing is stored.
        var compositeKey = new ConnectionStatusCompositeKey(args.MacAddress, args.ServiceNameFilter);
        // The update factory ignores the existing entry, so the newest arguments always replace
        // it.
        _statuses.AddOrUpdate(compositeKey, args, (s, existing) => args);
    }

    public ClientConnectionStatus GetConnectionStatus(ConnectionStatusCompositeKey connectionStatusCompositeKey)
    {
        // An unknown key leaves the out value null, so the method returns null instead of
        // throwing.
        _statuses.TryGetValue(connectionStatusCompositeKey, out ConnectionStatusUpdateReceivedEventArgs connectionStatus);
        return connectionStatus?.ClientConnectionStatus;
    }

    public ImmutableList<ClientConnectionStatus> GetAll()
    {
        // Values is a point-in-time copy, turned here into an immutable list. The order follows
        // the dictionary and is not defined.
        return _statuses.Values.Select(status => status.ClientConnectionStatus).ToImmutableList();
    }
}
