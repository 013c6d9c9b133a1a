/*
 * Holds a responder's subscription and removes it from the client on disposal, either by blocking
 * in Dispose or by awaiting in DisposeAsync.
 */
using System.Threading.Tasks;
using NorroZa.Common.Interfaces;

namespace NorroZa.Mqtt.Common.MessageControllers;

public class MqttNorroZaResponder : INorroZaResponder
{
    private readonly INorroZaClient _norroZaClient;
    private readonly IBravorioSubscription _subscription;

    internal MqttNorroZaResponder(INorroZaClient norroZaClient, IBravorioSubscription subscription)
    {
        _norroZaClient = norroZaClient;
        _subscription = subscription;
    }

    public void Dispose()
    {
        // Blocks the caller until the unsubscribe task completes.
        _norroZaClient.Unsubscribe(_subscription).GetAwaiter().GetResult();
    }

    public async ValueTask DisposeAsync()
    {
        await _norroZaClient.Unsubscribe(_subscription);
    }
}
