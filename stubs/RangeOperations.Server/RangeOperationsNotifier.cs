// Stands in for the broker side of the range operations service: 028's
// RangeOperationsNotificationServerLibrary over a MqttServiceServerCommunicator, publishing the
// readiness state (not ready while starting, ready once the HTTP routes listen) and the store's
// change events; and a session started or ended on a lane logs the user in or out at the lane's
// athlete monitor, through 006's UserSessionClientLibrary on the lane's "athletemonitor"
// communicator.

using System.Collections.Concurrent;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ServiceInteractionLibraries.UserSessionLibrary;
using Microsoft.Extensions.Options;
using NorroZa.Mqtt.Common.ProjectSettings;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using NorroZa.Mqtt.Kanopus.ProjectSettings;
using RangeDevices.Common.Models;
using RangeOperations.Common.ServiceInteraction;
using ServiceInteractions.Domain.Communicator.Mqtt;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

namespace RangeOperations.Server;

public sealed class RangeOperationsNotifier(RangeOperationsStore store, IConfiguration configuration, IHostApplicationLifetime lifetime)
    : IHostedService, IDisposable
{
    private readonly RangeOperationsNotificationServerLibrary _library = new();
    private readonly ConcurrentDictionary<int, UserSessionClientLibrary> _athleteMonitors = new();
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
        store.SessionChanged += SessionChanged;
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
        store.SessionChanged -= SessionChanged;
        if (_client != null)
            SetReady(false);
        return Task.CompletedTask;
    }

    private async void StoreChanged(object? sender, ChangedEventContract change) => await _library.FireChangedEvent(change);

    /// <summary>
    /// A started session is set on the lane's athlete monitor (a guest with an empty user), an
    /// ended one cleared; a lane without a monitor lets the request time out.
    /// </summary>
    private async void SessionChanged(object? sender, (LaneSession Session, bool Started) change)
    {
        var session = change.Session;
        var library = _athleteMonitors.GetOrAdd(session.Lane, lane =>
        {
            var userSession = new UserSessionClientLibrary();
            userSession.InitializeWithCommunicator(new MqttServiceClientCommunicator(_client!, "athletemonitor", new Positioning { Lane = lane }));
            return userSession;
        });
        var login = change.Started
            ? new LoginActionContract
            {
                LoginAction = LoginActionType.SetSession,
                SessionData = new UserSessionInformation { SessionId = session.SessionId, UserData = session.User ?? new() },
                SuppressPredefinedExercise = session.SuppressPredefinedExercise,
            }
            : new LoginActionContract { LoginAction = LoginActionType.ClearSession };
        await library.LoginAction.SetActionListAsync([new ServiceActionContract<LoginActionContract> { Properties = login }], TimeSpan.FromSeconds(10));
    }

    public void Dispose() => _client?.Dispose();
}
