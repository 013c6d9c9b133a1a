using System.Collections.Concurrent;
using Microsoft.Extensions.Options;
using FsaDataRecorderStyx.Tests.Messaging;
using NorroZa.Mqtt.Common.ProjectSettings;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using NorroZa.Mqtt.Kanopus.ProjectSettings;

namespace FsaDataRecorderStyx.Tests.HephaistosParts;

/// <summary>
/// In-process MQTT broker on 127.0.0.1 and a free port; it records the topic filters clients
/// subscribe to and drop, so a test can wait until both ends listen.
/// </summary>
public sealed class HephaistosBroker : IAsyncDisposable
{
    private readonly TestBroker _broker;
    private readonly List<KanopusNorroZaClient> _clients = new();

    public int Port => _broker.Port;

    public ConcurrentQueue<string> SubscribedTopics => _broker.SubscribedTopics;

    public ConcurrentQueue<string> UnsubscribedTopics => _broker.UnsubscribedTopics;

    private HephaistosBroker(TestBroker broker)
    {
        _broker = broker;
    }

    public static async Task<HephaistosBroker> StartAsync() => new(await TestBroker.StartAsync());

    /// <summary>
    /// Distinct subscribed topic filters that match; a resubscription after a reconnect counts once.
    /// </summary>
    public int Subscribed(Func<string, bool> match) => SubscribedTopics.Where(match).Distinct().Count();

    /// <summary>
    /// A connected Kanopus client whose settings point at this broker.
    /// </summary>
    public async Task<KanopusNorroZaClient> ConnectKanopusAsync()
    {
        var client = new KanopusNorroZaClient(Options.Create(new KanopusNorroZaSettings
        {
            MqttNorroZaSettings = new MqttNorroZaSettings { MqttTcpServer = "127.0.0.1", MqttPort = Port }
        }));
        _clients.Add(client);
        await client.Initialization;
        await Wait.Until(() => client.Connected);
        return client;
    }

    public async ValueTask DisposeAsync()
    {
        foreach (var client in _clients)
        {
            client.Dispose();
        }
        await _broker.DisposeAsync();
    }
}
