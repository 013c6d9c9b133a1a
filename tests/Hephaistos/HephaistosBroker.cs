using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Options;
using MQTTnet.Server;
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
    private readonly MqttServer _server;
    private readonly List<KanopusNorroZaClient> _clients = new();

    public int Port { get; }

    public ConcurrentQueue<string> SubscribedTopics { get; } = new();

    public ConcurrentQueue<string> UnsubscribedTopics { get; } = new();

    private HephaistosBroker(int port)
    {
        Port = port;
        var options = new MqttServerOptionsBuilder()
            .WithDefaultEndpoint()
            .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback)
            .WithDefaultEndpointBoundIPV6Address(IPAddress.None)
            .WithDefaultEndpointPort(port)
            .Build();
        _server = new MqttServerFactory().CreateMqttServer(options);
        _server.ClientSubscribedTopicAsync += e =>
        {
            SubscribedTopics.Enqueue(e.TopicFilter.Topic);
            return Task.CompletedTask;
        };
        _server.ClientUnsubscribedTopicAsync += e =>
        {
            UnsubscribedTopics.Enqueue(e.TopicFilter);
            return Task.CompletedTask;
        };
    }

    public static async Task<HephaistosBroker> StartAsync()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var broker = new HephaistosBroker(port);
        await broker._server.StartAsync();
        return broker;
    }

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
        await _server.StopAsync();
        _server.Dispose();
    }
}
