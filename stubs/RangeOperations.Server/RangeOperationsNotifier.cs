// Stands in for the broker side of the range operations service: 028's
// RangeOperationsNotificationServerLibrary over a MqttServiceServerCommunicator, publishing the
// readiness state (not ready while starting, ready once the HTTP routes listen) and the store's
// change events.

using Microsoft.Extensions.Options;
using NorroZa.Mqtt.Common.ProjectSettings;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using NorroZa.Mqtt.Kanopus.ProjectSettings;
using RangeDevices.Common.Models;
using RangeOperations.Common.ServiceInteraction;
using ServiceInteractions.Domain.Communicator.Mqtt;

namespace RangeOperations.Server;

public sealed class RangeOperationsNotifier(RangeOperationsStore store, IConfiguration configuration, IHostApplicationLifetime lifetime)
    : IHostedService, IDisposable
{
    private readonly RangeOperationsNotificationServerLibrary _library = new();
    private KanopusNorroZaClient? _client;

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        _client = new KanopusNorroZaClient(Options.Create(new KanopusNorroZaSettings
        {
            MqttNorroZaSettings = new MqttNorroZaSettings
            {
                MqttTcpServer = configuration["mqtt-host"] ?? "127.0.0.1",
                MqttPort = int.Parse(configuration["mqtt-port"] ?? "1883"),
            }
        }));
        await _client.Initialization;
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!_client.Connected && DateTime.UtcNow < until)
            await Task.Delay(20, cancellationToken);

        _library.InitializeWithCommunicator(new MqttServiceServerCommunicator(_client,
            ServiceInteractionServiceNameDefinitions.RangeOperations, new SingletonPositioning()));
        store.Changed += StoreChanged;
        lifetime.ApplicationStarted.Register(() => SetReady(true));
    }

    /// <summary>
    /// Publishes the readiness state (the ServerStatus of the Notification library).
    /// </summary>
    public void SetReady(bool ready) =>
        _library.ServerStatus.SetState(new ServerStatusContract { Ready = ready }, DateTimeOffset.Now);

    public Task StopAsync(CancellationToken cancellationToken)
    {
        store.Changed -= StoreChanged;
        if (_client != null)
            SetReady(false);
        return Task.CompletedTask;
    }

    private async void StoreChanged(object? sender, ChangedEventContract change) => await _library.FireChangedEvent(change);

    public void Dispose() => _client?.Dispose();
}
