/*
 * Keeps connection status per composite key. Updates come in through HandleConnectionStatusUpdate
 * and are read back singly by key, or all together as an immutable list that callers cannot
 * change.
 */
using System.Collections.Immutable;
using NorroZa.Common;
using NorroZa.Mqtt.Common.BaseClient;
using NorroZa.Mqtt.Common.Models;

namespace NorroZa.Mqtt.Infrastructure.Services.ServiceConnection;

public interface IServiceConnectionInformationStorage
{
    void HandleConnectionStatusUpdate(ConnectionStatusUpdateReceivedEventArgs connectionStatusUpdateReceivedEventArgs);

    ClientConnectionStatus GetConnectionStatus(ConnectionStatusCompositeKey connectionStatusCompositeKey);

    ImmutableList<ClientConnectionStatus> GetAll();
}
