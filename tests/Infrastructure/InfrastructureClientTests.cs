/*
 * Integration tests that run the infrastructure client against the in-process broker of
 * InfrastructureTestHost, with a fresh host for each test through IAsyncLifetime. Each test builds
 * an application with StartApplicationAsync and attaches handlers or broker observers before it
 * publishes. It then polls with Eventually, because delivery through the broker is asynchronous.
 * The assertions cover the client's Current properties, its events, the customer settings file it
 * rewrites, and the raw topics and payloads that a plain observer sees.
 */
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using BrireVel.Common.ProjectSettings;
using Framework.Json.SystemText;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using NodaTime;
using NorroZa.Common;
using NorroZa.Mqtt.Infrastructure;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;
using NorroZa.Mqtt.Infrastructure.Models;
using NorroZa.Mqtt.Infrastructure.Models.EventArgs;
using NorroZa.Mqtt.Infrastructure.Models.Messages;
using NorroZa.Mqtt.Infrastructure.Models.ShotStatistic;
using NorroZa.Mqtt.Infrastructure.Models.StyxTimeCommand;
using NorroZa.Mqtt.Infrastructure.ProjectSettings;
using NorroZa.Mqtt.Infrastructure.RangeLogLevel;
using NorroZa.Mqtt.Infrastructure.Services.ServiceConnection;
using Serilog.Events;
using Telvedor.ErrorHandling;
using Telvedor.Services.VendorTheme;
using Telvedor.Settings;
using Xunit;
using static FsaDataRecorderStyx.Tests.Infrastructure.InfrastructureTestHost;

namespace FsaDataRecorderStyx.Tests.Infrastructure;

public sealed class InfrastructureClientTests : IAsyncLifetime
{
    private InfrastructureTestHost _host = null!;

    /// <summary>
    /// xUnit runs this before each test, so every test gets its own broker, port and settings
    /// folder.
    /// </summary>
    public async Task InitializeAsync() => _host = await StartAsync();

    public async Task DisposeAsync() => await _host.DisposeAsync();

    [Fact]
    public async Task RangeWideSettingsPublished_ReachTheClient_AndAreWrittenToTheCustomerSettings()
    {
        var provider = await _host.StartApplicationAsync();
        var client = provider.GetRequiredService<IInfrastructureNorroZaClient>();
        var rangeIds = new ConcurrentQueue<RangeIdChangedEventArgs>();
        // Handlers and the POSIX observer are attached before anything is published, so no message
        // from the calls below can go unseen.
        await client.SubscribeToRangeIdChanged((_, e) => rangeIds.Enqueue(e));
        var posix = await _host.ObserveAsync("styxtime/timezoneposix");

        Assert.True(await client.PublishTimeZoneChange(DateTimeZoneProviders.Tzdb["Europe/Zurich"]));
        Assert.True(await client.SetRangeLogLevel(LogEventLevel.Debug));
        Assert.True(await client.SetVendorTheme(Vendor.Meyton));
        Assert.True(await client.PublishRangeLanguageChanged(new RangeLanguageChangedMessage("fr")));
        Assert.True(await client.PublishRangeIdChanged(new RangeIdDescriptor { RangeId = "R37", FullRangeName = "Range 37" }));
        Assert.True(await client.PublishSCloudInteractionChanged(new SCloudInteractionChangedMessage(SCloudEnvironmentSettings.Stage)));

        JObject settings = new();
        // The lambda stores the file it read in settings, so the assertions below use the same
        // snapshot that already showed the cloud stage. Holds treats a read made during a rewrite
        // as "not yet".
        await Eventually(() => (settings = _host.ReadCustomerSettings())["SCloudInteractionSettings"]!["SCloudEnvironmentSettings"]!.ToObject<SCloudEnvironmentSettings>() == SCloudEnvironmentSettings.Stage, "cloud stage written");
        Assert.Equal(Vendor.Meyton, settings["VendorThemeSettings"]!["VendorTheme"]!.ToObject<Vendor>());
        Assert.Equal("fr", (string?)settings["RangeLanguageSettings"]!["RangeLanguageIdentifier"]);

        Assert.Equal("Europe/Zurich", client.CurrentTimeZone);
        await Eventually(() => !posix.IsEmpty, "POSIX time zone published");
        // Only the transition rules at the end of the POSIX string are checked, not its leading
        // abbreviation and offset.
        Assert.EndsWith(",M3.5.0,M10.5.0/3", posix.Single().Payload);
        Assert.Equal(LogEventLevel.Debug, client.CurrentRangeLogLevel);
        // The level set through the client is expected to reach the ILogBehaviour instance that
        // the host registered at Information.
        Assert.Equal("Debug", provider.GetRequiredService<ILogBehaviour>().MinimumLevel);
        Assert.Equal(Vendor.Meyton, client.CurrentVendorTheme);
        Assert.Equal("fr", client.RangeLanguageIdentifier);
        Assert.Equal("R37", Assert.Single(rangeIds).RangeIdData.RangeId);
        Assert.Equal("Range 37", client.CurrentRangeId.FullRangeName);
        Assert.Equal(SCloudEnvironmentSettings.Stage, client.CurrentSCloudEnvironment);
    }

    [Fact]
    public async Task SimpleApplicationRegistration_FollowsTheRange_WithoutPresenceOfItsOwn()
    {
        // The simple application gets only the broker address and port, from a plain
        // appsettings.json, and not the customer settings file.
        var appSettings = Path.Combine(_host.SettingsFolder, "appsettings.json");
        // Doubled braces are literal in the interpolated string, so the result is three nested
        // objects with the host's port as a JSON number.
        File.WriteAllText(appSettings, $"{{\"InfrastructureNorroZaSettings\":{{\"MqttNorroZaSettings\":{{\"MqttTcpServer\":\"127.0.0.1\",\"MqttPort\":{_host.Port}}}}}}}");
        var services = new ServiceCollection();
        services.AddNakedInfrastructureNorroZaForSimpleApplications("FsaDataRecorderStyx");
        services.Configure<InfrastructureNorroZaSettings>(new ConfigurationBuilder().AddJsonFile(appSettings).Build().GetSection("InfrastructureNorroZaSettings"));
        services.TryAddSystemTextJsonSerialization();
        // await using disposes this provider at the end of the test, because the host does not
        // track it.
        await using var simple = services.BuildServiceProvider();
        await simple.UseInfrastructureNorroZa().WaitAsync(TimeSpan.FromSeconds(10));
        var client = simple.GetRequiredService<IInfrastructureNorroZaClient>();
        // The observer is attached after the simple application has started and before the range
        // application starts.
        var presence = await _host.ObserveAsync("discovery/connectionstatus/#");

        var range = (await _host.StartApplicationAsync()).GetRequiredService<IInfrastructureNorroZaClient>();
        await range.SetRangeClosed(true);
        await range.PublishTimeZoneChange(DateTimeZoneProviders.Tzdb["Europe/Zurich"]);

        // The test waits for both conditions together: the range's time zone at the simple client,
        // and at least one presence message at the observer.
        await Eventually(() => client.CurrentTimeZone == "Europe/Zurich" && !presence.IsEmpty, "range followed");
        Assert.True(client.CurrentRangeStatus.IsRangeClosed);
        Assert.True(client.GetCurrentConnectionStatusBySerialNumberAndServiceName(MacAddress, ServiceName));
        // Exactly one presence message is expected, on the range application's topic, so the
        // simple application publishes no presence of its own.
        Assert.Equal($"discovery/connectionstatus/{MacAddress}/{ServiceName}", Assert.Single(presence).Topic);
    }

    [Fact]
    public async Task RangeLanguageAndVendor_EachChangeIsHandledOnce_AndAnUnchangedVendorIsIgnored()
    {
        var provider = await _host.StartApplicationAsync();
        var client = provider.GetRequiredService<IInfrastructureNorroZaClient>();
        var languages = new ConcurrentQueue<string?>();
        var vendors = new ConcurrentQueue<Vendor>();
        await client.SubscribeToRangeLanguageChanged((_, e) => languages.Enqueue(e?.LanguageIdentifier));
        client.VendorThemeChanged += (_, e) => vendors.Enqueue(e.Vendor);

        // The customer file starts with this same vendor, so this call is expected to raise no
        // VendorThemeChanged event.
        await client.SetVendorTheme(Vendor.Bravorio);
        await client.PublishRangeLanguageChanged(new RangeLanguageChangedMessage("fr"));
        await client.SetVendorTheme(Vendor.Oris);
        await client.PublishRangeLanguageChanged(new RangeLanguageChangedMessage("it"));

        await Eventually(() => languages.Contains("it") && !vendors.IsEmpty, "language and vendor handled");
        // Each language change is expected once, in publish order; only the vendor that differed
        // from the stored theme is recorded.
        Assert.Equal(new[] { "fr", "it" }, languages);
        Assert.Equal(new[] { Vendor.Oris }, vendors);
    }

    [Fact]
    public async Task CloudStage_RaisesItsEvent_AndAnEmptyMessageClearsIt()
    {
        var provider = await _host.StartApplicationAsync();
        var client = provider.GetRequiredService<IInfrastructureNorroZaClient>();
        var stages = new ConcurrentQueue<string?>();
        await client.SubscribeToSCloudInteractionChanged((_, e) => stages.Enqueue(e.SCloudEnvironment));

        await client.PublishSCloudInteractionChanged(new SCloudInteractionChangedMessage(SCloudEnvironmentSettings.Alpha));
        // Each event is awaited by count before the next publish, so each Current value is checked
        // while its stage is in force.
        await Eventually(() => stages.Count == 1, "cloud stage event");
        Assert.Equal(SCloudEnvironmentSettings.Alpha, client.CurrentSCloudEnvironment);

        await client.PublishSCloudInteractionChanged(new SCloudInteractionChangedMessage(null));
        await Eventually(() => stages.Count == 2, "cleared cloud stage event");
        // The event carries the stage as a string, so Alpha appears as "Alpha", followed by null
        // for the cleared stage.
        Assert.Equal(new[] { "Alpha", null }, stages);
        Assert.Null(client.CurrentSCloudEnvironment);
    }

    [Fact]
    public async Task RangeLogLevelWarning_IsRaisedBelowFatal_AndClearedAtFatal()
    {
        var provider = await _host.StartApplicationAsync();
        var client = provider.GetRequiredService<IInfrastructureNorroZaClient>();
        var errors = BravorioErrorHandler.GetInstance();
        provider.WarnOnRangeLogLevelBelowMaximum();
        // Right after the warning is hooked up, with the host's level at Information, no log level
        // error is expected.
        Assert.False(errors.ErrorIsCurrentlyRaised(BravorioErrorCodes.StyxRangeLogLevelActive));

        await client.SetRangeLogLevel(LogEventLevel.Verbose);
        // The error is checked only after the new level has reached ILogBehaviour.
        await Eventually(() => provider.GetRequiredService<ILogBehaviour>().MinimumLevel == "Verbose", "log level lowered");
        Assert.True(errors.ErrorIsCurrentlyRaised(BravorioErrorCodes.StyxRangeLogLevelActive));

        await client.SetRangeLogLevel(LogEventLevel.Fatal);
        await Eventually(() => !errors.ErrorIsCurrentlyRaised(BravorioErrorCodes.StyxRangeLogLevelActive), "log level warning cleared");
    }

    [Fact]
    public async Task TimeZoneWithoutPosixForm_RaisesTheConversionFailure_AndStillPublishesTheName()
    {
        var provider = await _host.StartApplicationAsync();
        var client = provider.GetRequiredService<IInfrastructureNorroZaClient>();
        var errors = BravorioErrorHandler.GetInstance();
        var posix = await _host.ObserveAsync("styxtime/timezoneposix");

        // A fixed-offset zone has no POSIX form. The publish still reports true, and the
        // conversion error is expected to be raised before the call returns, with no wait.
        Assert.True(await client.PublishTimeZoneChange(DateTimeZone.ForOffset(Offset.FromHours(3))));
        Assert.True(errors.ErrorIsCurrentlyRaised(BravorioErrorCodes.TimeZoneConversionFailure));
        // The name still travels: a zone with a +3 hour offset is named "UTC+03".
        await Eventually(() => client.CurrentTimeZone == "UTC+03", "time zone name received");

        Assert.True(await client.PublishTimeZoneChange(DateTimeZoneProviders.Tzdb["America/New_York"]));
        Assert.False(errors.ErrorIsCurrentlyRaised(BravorioErrorCodes.TimeZoneConversionFailure));
        await Eventually(() => !posix.IsEmpty, "POSIX time zone published");
        // Assert.Single shows that the fixed-offset zone put nothing on the POSIX topic.
        Assert.EndsWith(",M3.2.0,M11.1.0", Assert.Single(posix).Payload);
    }

    [Fact]
    public async Task Presence_OwnConnectedStatusLandsInTheStorage_AndDisconnectedCountsAsAbsent()
    {
        var provider = await _host.StartApplicationAsync();
        var client = provider.GetRequiredService<IInfrastructureNorroZaClient>();
        var storage = provider.GetRequiredService<IServiceConnectionInformationStorage>();

        // The application's own presence can arrive after startup, so the test polls for it, keyed
        // by the host's identity constants.
        await Eventually(() => client.GetCurrentConnectionStatusBySerialNumberAndServiceName(MacAddress, ServiceName), "own presence stored");
        Assert.Equal(ServiceName, Assert.Single(storage.GetAll()).ServiceName);

        var gone = new JsonObject { ["MacAddress"] = "11:22:33:44:55:66", ["Status"] = "Disconnected", ["ServiceName"] = "athletemonitor" };
        // Published as retained, on a topic whose last two parts match the payload's address and
        // service name.
        await client.Publish("discovery/connectionstatus/11:22:33:44:55:66/athletemonitor", gone.ToJsonString(), isRetainedMessage: true);
        await Eventually(() => storage.GetAll().Count == 2, "other presence stored");
        // The Disconnected entry is stored, yet the client's connection check reports false for
        // it.
        Assert.Equal(ConnectionStatus.Disconnected, storage.GetConnectionStatus(new ConnectionStatusCompositeKey("11:22:33:44:55:66", "athletemonitor")).Status);
        Assert.False(client.GetCurrentConnectionStatusBySerialNumberAndServiceName("11:22:33:44:55:66", "athletemonitor"));
    }

    [Fact]
    public async Task TimeRangeControlAndShotEvents_RoundTripThroughTheBroker()
    {
        var commands = new ConcurrentQueue<StyxTimeCommandReceivedEventArgs>();
        var shots = new ConcurrentQueue<StyxShotCounterReceivedEventArgs>();
        var times = new ConcurrentQueue<DateTime>();
        var jumps = new ConcurrentQueue<TimeJumpDetectedEventArgs>();
        var screenshots = new ConcurrentQueue<TriggerScreenshotReceivedEventArgs>();
        var statuses = new ConcurrentQueue<RangeStatus>();
        var shutdowns = 0;
        var provider = await _host.StartApplicationAsync();
        await provider.UseInfrastructureNorroZaStyxTimeCommands((_, e) => commands.Enqueue(e));
        await provider.UseInfrastructureNorroZaStyxShotCounterEvents((_, e) => shots.Enqueue(e));
        await provider.UseInfrastructureNorroZaDateTimeUtcChangedEvent((_, e) => times.Enqueue(e.DateTimeUtc));
        await provider.UseInfrastructureNorroZaTimeJumpDetectedEvent((_, e) => jumps.Enqueue(e));
        var client = provider.GetRequiredService<IInfrastructureNorroZaClient>();
        await client.SubscribeToTriggerScreenshotRequested((_, e) => screenshots.Enqueue(e));
        client.RangeStatusChanged += (_, e) => statuses.Enqueue(e);
        client.RangeShutdownRequestReceived += (_, _) => Interlocked.Increment(ref shutdowns);

        var now = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
        var shotId = Guid.NewGuid();
        await client.PublishStyxTimeCommand(new StyxTimeCommand { Type = StyxTimeCommandType.SendDebugTimeOn, SendIntervalMs = 500, SendProtocol = StyxTimeSendDebugProtocol.Mqtt });
        await client.PublishStyxShotCounter(new CountedShotMessage(shotId, now, 7, "Prone"));
        await client.PublishDateTimeUtcChange(now);
        await client.PublishTimeJumpDetected(new TimeJumpDetectedMessage(now, TimeSpan.FromMinutes(-3)));
        Assert.True(await client.PublishTriggerScreenshotRequested(new TriggerScreenshotMessage { FileName = "lane7.png", SerialNumbers = { "SN7" } }));
        // A null message is expected to be refused with false, so the screenshot queue keeps one
        // entry.
        Assert.False(await client.PublishTriggerScreenshotRequested(null!));
        await client.SetRangeClosed(true);
        await client.SendRangeShutDown();

        // The shutdown is sent last, so waiting for it stands in for waiting for everything
        // published before it.
        await Eventually(() => shutdowns == 1, "shutdown received");
        Assert.Equal(StyxTimeSendDebugProtocol.Mqtt, Assert.Single(commands).StyxTimeCommand.SendProtocol);
        var shot = Assert.Single(shots).ShotMessage;
        // Tuple equality checks the three shot fields in one assertion.
        Assert.Equal((shotId, 7, "Prone"), (shot.ShotId, shot.Lane, shot.Position));
        Assert.Equal(now, Assert.Single(times));
        Assert.Equal(TimeSpan.FromMinutes(-3), Assert.Single(jumps).Jump);
        Assert.Equal("SN7", Assert.Single(Assert.Single(screenshots).TriggerScreenshotMessage.SerialNumbers));
        Assert.True(Assert.Single(statuses).IsRangeClosed);
        Assert.True(client.CurrentRangeStatus.IsRangeClosed);
    }

    [Fact]
    public async Task LogMessage_IsPublishedAsClef_KeepsTheReservedKeys_AndNeedsEveryTopicPart()
    {
        var provider = await _host.StartApplicationAsync();
        var client = provider.GetRequiredService<IInfrastructureNorroZaClient>();
        var logs = await _host.ObserveAsync("log/#");

        // The empty third topic part is expected to stop this message, so only the second message
        // reaches the observer.
        await client.SendLogMessageToSeq("range", "lane", "", "dropped", LogEventLevel.Error, null);
        // The properties try to override the reserved level key, but the published event is
        // expected to keep the call's Warning level.
        await client.SendLogMessageToSeq("range", "lane", "7", "Shot {Count}", LogEventLevel.Warning, new Dictionary<string, object> { ["Count"] = 3, ["@l"] = "Fatal" });

        await Eventually(() => !logs.IsEmpty, "log message received");
        var (topic, payload) = Assert.Single(logs);
        Assert.Equal("log/range/lane/7", topic);
        var clef = JsonNode.Parse(payload)!;
        Assert.Equal("Warning", (string?)clef["@l"]);
        Assert.Equal("Shot {Count}", (string?)clef["@mt"]);
        // Ordinary properties such as Count are expected as top-level CLEF fields, next to the
        // reserved @l and @mt keys.
        Assert.Equal(3, (int)clef["Count"]!);
    }
}
