/*
 * Test infrastructure for the infrastructure client tests. StartAsync starts an MQTT broker on
 * loopback at a free port and writes a temporary settings folder that points at it. The instance
 * then builds applications, broker observers and settings readers against that broker. It
 * remembers every provider and observer it creates, so DisposeAsync can tear them down before it
 * stops the broker and deletes the folder. Eventually and Holds give tests a 10 second polling
 * wait that tolerates reading the customer file while it is being written.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using BrireVel.Common.ProjectSettings;
using Microsoft.Extensions.DependencyInjection;
using MQTTnet;
using MQTTnet.Server;
using Newtonsoft.Json.Linq;
using NorroZa.Mqtt.Infrastructure;
using NorroZa.Mqtt.Infrastructure.ProjectSettings;
using Telvedor.Common;
using Telvedor.Common.Hostname;
using Telvedor.Common.Interfaces;
using Telvedor.Common.Network;
using Telvedor.Services.ProjectSettings;
using Telvedor.Settings;

namespace FsaDataRecorderStyx.Tests.Infrastructure;

/// <summary>
/// The settings an application using the infrastructure client carries; the client looks for
/// these property names.
/// </summary>
public class InfraTestSettings
{
    /// <summary>
    /// The four property names match the keys written under InfraTestSettings in the customer file.
    /// </summary>
    public InfrastructureNorroZaSettings InfrastructureNorroZaSettings { get; set; } = new();
    public VendorThemeSettings VendorThemeSettings { get; set; } = new();
    public RangeLanguageSettings RangeLanguageSettings { get; set; } = new();
    public SCloudInteractionSettings SCloudInteractionSettings { get; set; } = new();
}

/// <summary>
/// An in-process broker on 127.0.0.1 and a free port, a settings folder written for it, and
/// service providers built the way an application registers the infrastructure client.
/// </summary>
public sealed class InfrastructureTestHost : IAsyncDisposable
{
    /// <summary>
    /// Fixed identity given to every application this host starts; tests build presence topics and
    /// lookups from these two constants.
    /// </summary>
    public const string MacAddress = "AA:BB:CC:00:00:37";
    public const string ServiceName = "infratest";

    private readonly MqttServer _broker;
    private readonly List<ServiceProvider> _providers = new();
    private readonly List<IMqttClient> _observers = new();

    public int Port { get; }
    public string SettingsFolder { get; }

    private InfrastructureTestHost(MqttServer broker, int port, string settingsFolder)
    {
        _broker = broker;
        Port = port;
        SettingsFolder = settingsFolder;
    }

    public static async Task<InfrastructureTestHost> StartAsync()
    {
        // Port 0 lets the operating system pick a free port, which is read back from the endpoint;
        // the listener is then stopped so the broker can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var options = new MqttServerOptionsBuilder()
            .WithDefaultEndpoint()
            .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback)
            .WithDefaultEndpointPort(port)
            .Build();
        var broker = new MqttServerFactory().CreateMqttServer(options);
        await broker.StartAsync();

        // A new folder name for each host keeps different hosts from sharing settings files.
        var folder = Path.Combine(Path.GetTempPath(), "infra-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Schemas"));
        // The schema accepts any JSON object.
        File.WriteAllText(Path.Combine(folder, "Schemas", "infratestsettingsschema.json"), "{ \"type\": \"object\" }");
        // Starting values the tests rely on: broker address and port, a vendor theme, language
        // "de" and cloud stage "Prod".
        File.WriteAllText(Path.Combine(folder, "InfraTestSettings_customer.json"), new JObject
        {
            ["InfraTestSettings"] = new JObject
            {
                ["InfrastructureNorroZaSettings"] = new JObject
                {
                    ["MqttNorroZaSettings"] = new JObject { ["MqttTcpServer"] = "127.0.0.1", ["MqttPort"] = port },
                },
                ["VendorThemeSettings"] = new JObject { ["VendorTheme"] = "Bravorio" },
                ["RangeLanguageSettings"] = new JObject { ["RangeLanguageIdentifier"] = "de" },
                ["SCloudInteractionSettings"] = new JObject { ["SCloudEnvironmentSettings"] = "Prod" },
            },
        }.ToString());
        return new InfrastructureTestHost(broker, port, folder);
    }

    /// <summary>
    /// Settings from the folder, then the resolvers and AddInfrastructureNorroZa, as a range
    /// application starts; returns the provider after UseInfrastructureNorroZa.
    /// </summary>
    public async Task<ServiceProvider> StartApplicationAsync(Action<IServiceCollection>? more = null)
    {
        var services = new ServiceCollection();
        // Registered as a single instance at Information, so tests can read its MinimumLevel after
        // the client changes it.
        services.AddSingleton<ILogBehaviour>(new LogBehaviour(new Telvedor.Settings.LogSettings.LogSettings { MinimumLevel = Serilog.Events.LogEventLevel.Information }));
        services.GenerateSettingsFromTelvedorAndReturnToDefaultsIfEvalFails(SettingsFolder, SettingsFolder, new InfraTestSettings());
        services.AddSingleton<IMacAddressResolver>(new SimpleMacAddressResolver(MacAddress, "127.0.0.1"));
        services.AddSingleton<IHostnameResolver>(new SimpleHostnameResolver("infratest-host"));
        services.AddSingleton<IServiceInformationResolver>(new SimpleServiceInformationResolver(new ServiceInformation(ServiceName, "Infrastructure test", "")));
        services.AddInfrastructureNorroZa();
        // Runs after the standard registrations, so a test can add services such as the range
        // notification service.
        more?.Invoke(services);

        var provider = services.BuildServiceProvider();
        // Recorded before the start is awaited, so DisposeAsync also reaches a provider whose
        // start timed out.
        _providers.Add(provider);
        await provider.UseInfrastructureNorroZa().WaitAsync(TimeSpan.FromSeconds(10));
        return provider;
    }

    /// <summary>
    /// A plain broker client recording what arrives on the given topic filter.
    /// </summary>
    public async Task<ConcurrentQueue<(string Topic, string Payload)>> ObserveAsync(string topicFilter)
    {
        var received = new ConcurrentQueue<(string Topic, string Payload)>();
        var client = new MqttClientFactory().CreateMqttClient();
        // The handler is attached before connecting; a null payload is stored as an empty string.
        client.ApplicationMessageReceivedAsync += args =>
        {
            received.Enqueue((args.ApplicationMessage.Topic, args.ApplicationMessage.ConvertPayloadToString() ?? string.Empty));
            return Task.CompletedTask;
        };
        await client.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", Port).Build());
        // The subscription completes before the queue is returned, so anything published
        // afterwards on a matching topic is captured.
        await client.SubscribeAsync(topicFilter);
        _observers.Add(client);
        return received;
    }

    public JObject ReadCustomerSettings()
    {
        var text = File.ReadAllText(Path.Combine(SettingsFolder, "InfraTestSettings_customer.json"));
        return (JObject)JObject.Parse(text)["InfraTestSettings"]!;
    }

    public static async Task Eventually(Func<bool> condition, string what)
    {
        // Same 10 second limit and 20 ms step as Wait.Until, but the condition goes through Holds,
        // and the timeout message names what was awaited.
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!Holds(condition))
        {
            if (DateTime.UtcNow > until)
            {
                throw new TimeoutException("Not reached in time: " + what);
            }
            await Task.Delay(20);
        }
    }

    /// <summary>
    /// A file read while the client rewrites it counts as not yet.
    /// </summary>
    private static bool Holds(Func<bool> condition)
    {
        // Only IOException and Newtonsoft JSON exceptions count as "not yet"; any other exception
        // escapes and fails the test at once.
        try
        {
            return condition();
        }
        catch (Exception e) when (e is IOException or Newtonsoft.Json.JsonException)
        {
            return false;
        }
    }

    public async ValueTask DisposeAsync()
    {
        foreach (var observer in _observers)
        {
            observer.Dispose();
        }
        foreach (var provider in _providers)
        {
            await provider.DisposeAsync();
        }
        await _broker.StopAsync();
        _broker.Dispose();
        try
        {
            // An IOException while deleting the folder is ignored, so cleanup does not fail a
            // test.
            Directory.Delete(SettingsFolder, true);
        }
        catch (IOException)
        {
        }
    }
}
