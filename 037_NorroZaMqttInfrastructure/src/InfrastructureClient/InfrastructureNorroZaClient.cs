/*
 * Wraps a broker client for range-wide infrastructure topics: time commands, shot counts, UTC
 * time, time zone, time jumps, connection status, log level, screenshots, vendor theme, language,
 * cloud environment, range status and range id. Most features pair a Publish method that
 * serializes a message onto a fixed topic with a SubscribeTo method that subscribes on the broker
 * once and then forwards each decoded payload to a private event. Some topics are subscribed from
 * the constructor through InitializeAsync, and their handlers keep cached properties such as
 * CurrentTimeZone, CurrentRangeLogLevel, CurrentVendorTheme and CurrentRangeStatus current.
 * Several handlers also write the new values into customer settings or raise and clear errors
 * through the shared error handler. Callers should await Initialization before relying on those
 * cached values.
 */
using Framework.Json.Abstracts;
using Framework.Json.SystemText;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Telvedor.ErrorHandling;
using Telvedor.Services.LanguagesAndTranslation;
using Telvedor.Services.ProjectSettings;
using Telvedor.Services.VendorTheme;
using Telvedor.Settings;
using NodaTime;
using Serilog;
using Serilog.Events;
using BrireVel.Common;
using BrireVel.Common.ProjectSettings;
using NorroZa.Common;
using NorroZa.Common.Models;
using NorroZa.Mqtt.Common;
using NorroZa.Mqtt.Common.BaseClient;
using NorroZa.Mqtt.Common.Decorators;
using NorroZa.Mqtt.Common.Interfaces;
using NorroZa.Mqtt.Common.Models;
using NorroZa.Mqtt.Common.ProjectSettings;
using NorroZa.Mqtt.Infrastructure.Models.EventArgs;
using NorroZa.Mqtt.Infrastructure.Models.Messages;
using NorroZa.Mqtt.Infrastructure.ProjectSettings;
using NorroZa.Mqtt.Infrastructure.Services.ServiceConnection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using InfrastructureModel = NorroZa.Mqtt.Infrastructure.Models;

namespace NorroZa.Mqtt.Infrastructure.InfrastructureClient;

public sealed class InfrastructureNorroZaClient : MqttNorroZaClientBase, IInfrastructureNorroZaClient, ILanguageIdentifierProvider
{
    private readonly ILogBehaviour _logBehaviour;
    private readonly ITelvedorSettingsStorage _telvedorSettingsStorage;
    private readonly IServiceProvider _serviceProvider;
    private readonly IJsonSerializer _jsonSerializer;
    private readonly InfrastructureModel.RangeStatus _currentRangeStatus;
    /// <summary>
    /// Stays false until ActivateWarnOnRangeLogLevelTooExplicit sets it, and nothing here resets
    /// it. While false, incoming log level changes raise or clear no range log level error.
    /// </summary>
    private bool _warnOnRangeLogLevelTooExplicit = false;
    private readonly IServiceConnectionInformationStorage _serviceConnectionInformationStorage;

    /// <summary>
    /// Broker host, port and keep-alive come from the nested MQTT settings. The service discovery
    /// decorator is passed to the base client, together with the error that is raised when the
    /// broker connection is lost.
    /// </summary>
    public InfrastructureNorroZaClient(IOptions<InfrastructureNorroZaSettings> options, IServiceDiscoveryMqttDecorator serviceDiscoveryDecorator, IServiceProvider serviceProvider, IJsonSerializer jsonSerializer) : base(options.Value.MqttNorroZaSettings.MqttTcpServer, options.Value.MqttNorroZaSettings.MqttPort, options.Value.MqttNorroZaSettings.KeepAlivePeriodInS, [serviceDiscoveryDecorator], new BravorioRaisedError { BravorioErrorCode = BravorioErrorCodes.InfrastructureBrokerConnectionLost, CustomDescription = "Lost connection to infrastructure mqtt broker -> trying to reconnect" })
    {
        _serviceProvider = serviceProvider;
        _jsonSerializer = jsonSerializer;
        _currentRangeStatus = new InfrastructureModel.RangeStatus();
        // GetRequiredService throws if a service is not registered, so construction fails instead
        // of leaving these fields unset.
        _logBehaviour = _serviceProvider.GetRequiredService<ILogBehaviour>();
        _telvedorSettingsStorage = _serviceProvider.GetRequiredService<ITelvedorSettingsStorage>();
        _serviceConnectionInformationStorage = _serviceProvider.GetRequiredService<IServiceConnectionInformationStorage>();
        // InitializeAsync starts right away, while the constructor is still running.
        // Initialization completes only when both the base setup and these subscriptions have
        // finished, and a fault in either one surfaces through this task.
        Initialization = Task.WhenAll(base.Initialization, InitializeAsync());
    }

    protected override string MessagingClientAreaLogPrefix => "InfrastructureNorroZaClient";

    public override Task Initialization { get; }

    // region StyxTimeCommand
    private event EventHandler<InfrastructureModel.EventArgs.StyxTimeCommandReceivedEventArgs>? StyxTimeCommandReceived;

    /// <summary>
    /// Stays Fatal until a message arrives on the range log level topic. At Fatal,
    /// CheckRangeLogLevelAndRaiseErrorIfNeeded clears its error instead of raising it.
    /// </summary>
    public LogEventLevel CurrentRangeLogLevel { get; private set; } = LogEventLevel.Fatal;
    public string RangeLanguageIdentifier { get; private set; } = "en";
    public InfrastructureModel.RangeIdDescriptor CurrentRangeId { get; private set; } = new InfrastructureModel.RangeIdDescriptor();
    /// <summary>
    /// Replaced by the payload of each timezone message through the handler that InitializeAsync
    /// registers.
    /// </summary>
    public string CurrentTimeZone { get; private set; } = "Etc/UTC";

    public async Task<bool> PublishStyxTimeCommand(InfrastructureModel.StyxTimeCommand.StyxTimeCommand styxTimeCommand)
    {
        // The command is serialized with the shared System.Text.Json options and is not retained.
        // The returned bool is the base Publish result.
        return await base.Publish("styxtime/command", System.Text.Json.JsonSerializer.Serialize(styxTimeCommand, SystemTextOptions.Options));
    }

    /// <summary>
    /// The first handler both joins the event and creates the broker subscription. Later calls only
    /// add to the event, so every payload is decoded once and then delivered to all handlers. The
    /// same pattern repeats for the other SubscribeTo methods below.
    /// </summary>
    public async Task SubscribeToStyxTimeCommand(EventHandler<InfrastructureModel.EventArgs.StyxTimeCommandReceivedEventArgs> handler)
    {
        if (StyxTimeCommandReceived == null)
        {
            StyxTimeCommandReceived += handler;
            await base.Subscribe("styxtime/command", (sender, args) =>
            {
                OnStyxTimeCommandReceived(args.Payload);
            });
        }
        else
        {
            StyxTimeCommandReceived += handler;
        }
    }

    /// <summary>
    /// A payload that fails to deserialize is logged at Debug level and dropped, and handlers are
    /// not invoked.
    /// </summary>
    private void OnStyxTimeCommandReceived(string payload)
    {
        InfrastructureModel.StyxTimeCommand.StyxTimeCommand? styxTimeCommand;
        try
        {
            styxTimeCommand = System.Text.Json.JsonSerializer.Deserialize<InfrastructureModel.StyxTimeCommand.StyxTimeCommand>(payload, SystemTextOptions.Options);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to deserialize StyxTimeCommand {Command}", payload);
            return;
        }

        InfrastructureModel.EventArgs.StyxTimeCommandReceivedEventArgs eventArgs = new(styxTimeCommand);
        StyxTimeCommandReceived?.Invoke(this, eventArgs);
    }

    // endregion

    // region StyxShotCounter

    private event EventHandler<InfrastructureModel.EventArgs.StyxShotCounterReceivedEventArgs>? StyxShotCounterReceived;

    public async Task<bool> PublishStyxShotCounter(InfrastructureModel.ShotStatistic.CountedShotMessage shotMessage)
    {
        // Shot messages go to the shot statistics topic without the retain flag.
        return await base.Publish("shotstatistics/shot", System.Text.Json.JsonSerializer.Serialize(shotMessage, SystemTextOptions.Options));
    }

    public async Task SubscribeToStyxShotCounterReceived(EventHandler<InfrastructureModel.EventArgs.StyxShotCounterReceivedEventArgs> handler)
    {
        if (StyxShotCounterReceived == null)
        {
            StyxShotCounterReceived += handler;
            await base.Subscribe("shotstatistics/shot", (sender, args) =>
            {
                OnStyxShotCounterReceived(args.Payload);
            });
        }
        else
        {
            StyxShotCounterReceived += handler;
        }
    }

    /// <summary>
    /// Unlike the other handlers, this one decodes through the injected IJsonSerializer instead of
    /// System.Text.Json with the shared options.
    /// </summary>
    private void OnStyxShotCounterReceived(string payload)
    {
        InfrastructureModel.ShotStatistic.CountedShotMessage? shotMessage;
        try
        {
            shotMessage = _jsonSerializer.Deserialize<InfrastructureModel.ShotStatistic.CountedShotMessage>(payload);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to deserialize StyxTimeCommand {Command}", payload);
            return;
        }

        InfrastructureModel.EventArgs.StyxShotCounterReceivedEventArgs eventArgs = new(shotMessage);
        StyxShotCounterReceived?.Invoke(this, eventArgs);
    }

    // endregion

    // region DateTimeUtc

    private event EventHandler<InfrastructureModel.EventArgs.DateTimeUtcChangedEventArgs>? DateTimeUtcChanged;

    public async Task<bool> PublishDateTimeUtcChange(DateTime dateTimeUtc)
    {
        // ToUniversalTime converts Local values and also treats Unspecified values as local. Utc
        // values are left as they are. Format "O" writes a round-trip string that ends in Z for
        // UTC.
        return await base.Publish("styxtime/datetimeutc", dateTimeUtc.ToUniversalTime().ToString(format: "O"));
    }

    public async Task SubscribeToDateTimeUtcChanged(EventHandler<InfrastructureModel.EventArgs.DateTimeUtcChangedEventArgs> handler)
    {
        if (DateTimeUtcChanged == null)
        {
            DateTimeUtcChanged += handler;
            await base.Subscribe("styxtime/datetimeutc", (sender, args) =>
            {
                // RoundtripKind keeps the trailing Z, so the parsed value has Kind Utc. A payload
                // that does not parse logs a warning and raises no event.
                if (!DateTime.TryParse(args.Payload, null, System.Globalization.DateTimeStyles.RoundtripKind, out var dateTimeUtc))
                {
                    Log.Warning("Failed to parse DateTime from received DateTimeUtcChanged message {Message}", args.Payload);
                    return;
                }
                OnDateTimeUtcChanged(dateTimeUtc);
            });
        }
        else
        {
            DateTimeUtcChanged += handler;
        }
    }

    private void OnDateTimeUtcChanged(DateTime dateTimeUtc)
    {
        var eventArgs = new InfrastructureModel.EventArgs.DateTimeUtcChangedEventArgs(dateTimeUtc);
        DateTimeUtcChanged?.Invoke(this, eventArgs);
    }

    // endregion

// region RangeTimezone
    private event EventHandler<InfrastructureModel.EventArgs.TimezoneChangedEventArgs>? TimezoneChanged;

    /// <summary>
    /// First tries to publish the POSIX form of the zone as a retained message, and ignores whether
    /// that publish succeeds. The return value reflects only the retained publish of the IANA id.
    /// </summary>
    public async Task<bool> PublishTimeZoneChange(DateTimeZone timezone)
    {
        if (TryGetPosixTimezone(timezone, out string posixTimeZone))
        {
            // Skipped when conversion fails, so subscribers of the POSIX topic keep the last
            // retained value.
            await base.Publish(topic: "styxtime/timezoneposix", payload: posixTimeZone, true);
            Log.Debug("Published posix timezone {PosixTimezone}", posixTimeZone);
        }
        
        // NodaTime's DateTimeZone.ToString returns the zone id, for example Etc/UTC.
        bool result = await base.Publish(topic: "styxtime/timezone", payload: timezone.ToString()??string.Empty, isRetainedMessage: true);
        if (result)
        {
            Log.Debug("Published timezone {Timezone}", timezone.ToString());
        }
        return result;
    }

    /// <summary>
    /// Converts the zone id to a POSIX TZ string. Both an exception and an empty result count as
    /// failure.
    /// </summary>
    private static bool TryGetPosixTimezone(DateTimeZone timezone, out string posixTimeZone)
    {
        bool posixTimezoneFound = false;
        posixTimeZone = string.Empty;
        
        try
        {
            posixTimeZone = TimeZoneConverter.Posix.PosixTimeZone.FromIanaTimeZoneName(timezone.ToString() ?? string.Empty);
            if (!string.IsNullOrEmpty(posixTimeZone))
            {
                posixTimezoneFound = true;
            }
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to get posix timezone");
        }

        // A failed conversion raises TimeZoneConversionFailure with the zone id in the
        // description. A successful one clears that error, so a later valid zone removes an
        // earlier failure.
        if (!posixTimezoneFound)
        {
            var errorHandler = BravorioErrorHandler.GetInstance();
            var raisedError = new BravorioRaisedError
            {
                BravorioErrorCode = BravorioErrorCodes.TimeZoneConversionFailure,
                CustomDescription = "Timezone {timezone} could not be converted in valid posix timezone",
                DescriptionObjects = [timezone.ToString()]
            };
            errorHandler.RaiseError(raisedError);
            return false;
        }
        BravorioErrorHandler.GetInstance().ClearError(BravorioErrorCodes.TimeZoneConversionFailure);
        return true;
    }

    public async Task SubscribeToTimezoneChanged(EventHandler<InfrastructureModel.EventArgs.TimezoneChangedEventArgs> handler)
    {
        if (TimezoneChanged == null)
        {
            TimezoneChanged += handler;
            await base.Subscribe("styxtime/timezone", (sender, args) =>
            {
                OnTimezoneChanged(args.Payload);
            });
        }
        else
        {
            TimezoneChanged += handler;
        }
    }

    /// <summary>
    /// The payload is passed on unparsed as the timezone string, with no validation.
    /// </summary>
    private void OnTimezoneChanged(string timezone)
    {
        var eventArgs = new InfrastructureModel.EventArgs.TimezoneChangedEventArgs(timezone);
        TimezoneChanged?.Invoke(this, eventArgs);
    }

    // endregion

    // region TimeJumpDetected
    private event EventHandler<InfrastructureModel.EventArgs.TimeJumpDetectedEventArgs>? TimeJumpDetected;

    public async Task<bool> PublishTimeJumpDetected(TimeJumpDetectedMessage timeJumpDetectedMessage)
    {
        // The message is serialized once for publishing, and serialized again for the debug log
        // only when the publish succeeds.
        bool result = await base.Publish(topic: "styxtime/timejumpdetected", payload: System.Text.Json.JsonSerializer.Serialize(timeJumpDetectedMessage, SystemTextOptions.Options));
        if (result)
        {
            Log.Debug("Published Time Jump Detected {NewDateTime}", System.Text.Json.JsonSerializer.Serialize(timeJumpDetectedMessage, SystemTextOptions.Options));
        }
        return result;
    }

    public async Task SubscribeToTimeJumpDetected(EventHandler<InfrastructureModel.EventArgs.TimeJumpDetectedEventArgs> handler)
    {
        if (TimeJumpDetected == null)
        {
            TimeJumpDetected += handler;
            await base.Subscribe("styxtime/timejumpdetected", (sender, args) =>
            {
                OnTimeJumpDetected(args.Payload);
            });
        }
        else
        {
            TimeJumpDetected += handler;
        }
    }

    private void OnTimeJumpDetected(string payload)
    {
        TimeJumpDetectedMessage? timeJumpDetectedMessage;
        try
        {
            timeJumpDetectedMessage = System.Text.Json.JsonSerializer.Deserialize<TimeJumpDetectedMessage>(payload, SystemTextOptions.Options);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to deserialize TimeJumpDetectedMessage {Command}", payload);
            return;
        }

        // The handler's event args carry only the new UTC time and the jump taken from the
        // message.
        InfrastructureModel.EventArgs.TimeJumpDetectedEventArgs eventArgs = new(timeJumpDetectedMessage.NewDateTimeUtc,  timeJumpDetectedMessage.Jump);
        TimeJumpDetected?.Invoke(this, eventArgs);
    }

    // endregion

    // region ConnectionStatus

    public event EventHandler<ConnectionStatusUpdateReceivedEventArgs>? ConnectionStatusUpdateReceived;

    /// <summary>
    /// Returns false both when storage has no entry for this serial number and service name, and
    /// when the stored status is anything other than Connected.
    /// </summary>
    public bool GetCurrentConnectionStatusBySerialNumberAndServiceName(string serialNumber, string serviceNameFilter)
    {
        var compositeKey = new ConnectionStatusCompositeKey(serialNumber, serviceNameFilter);
        var connectionStatus = _serviceConnectionInformationStorage.GetConnectionStatus(compositeKey);
        if (connectionStatus == null)
        {
            return false;
        }
        return connectionStatus.Status == ConnectionStatus.Connected;
    }

    /// <summary>
    /// Receives every topic under the connection status prefix through the wildcard subscription
    /// made in InitializeAsync.
    /// </summary>
    private void ConnectionStatus_SubscribedMessageReceived(object? sender, SubscribeMessageReceivedEventArgs e)
    {
        try
        {
            const string connectionStatusTopicPrefix = "discovery/connectionstatus/";
            // Topics look like discovery/connectionstatus/<mac>/<service>. The prefix is
            // stripped with an ordinal comparison. If the prefix is absent, the whole topic is
            // split instead.
            var topicWithoutPrefix = e.Topic.StartsWith(connectionStatusTopicPrefix, StringComparison.Ordinal) ? e.Topic.Substring(connectionStatusTopicPrefix.Length) : e.Topic;
            // For example, aa/bb gives MAC aa and service bb. Any segments after the second are
            // ignored.
            var topicParts = topicWithoutPrefix.Split('/');

            // Split always returns at least one element, so this guard never triggers. An empty
            // topic still yields one empty MAC address.
            if (topicParts.Length < 1) return;

            var macAddress = topicParts[0];
            // A topic with no service segment, for example discovery/connectionstatus/mac, gives an
            // empty service name.
            var serviceName = topicParts.Length > 1 ? topicParts[1] : string.Empty; 
            
            // A payload that fails to deserialize throws here and ends in the warning below, so
            // neither the storage nor the event sees it.
            var status = System.Text.Json.JsonSerializer.Deserialize<ClientConnectionStatus>(e.Payload, SystemTextOptions.Options);

            ConnectionStatusUpdateReceivedEventArgs eventArgs = new(macAddress, status, serviceName);
            // Storage is updated before listeners are invoked, so a handler that calls
            // GetCurrentConnectionStatusBySerialNumberAndServiceName sees the new state.
            _serviceConnectionInformationStorage.HandleConnectionStatusUpdate(eventArgs);
            ConnectionStatusUpdateReceived?.Invoke(this, eventArgs);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to process ConnectionStatus from {Topic}", e.Topic);
        }
    }

    // endregion

    // region RangeLogLevel

    public event EventHandler<InfrastructureModel.EventArgs.StyxLoggingLevelChangedEventArgs>? RangeLogLevelChanged;
    
    /// <summary>
    /// Only publishes a retained message. CurrentRangeLogLevel and the logger change later, when
    /// OnStyxLoggingLevelChanged handles the message received on this topic.
    /// </summary>
    public async Task<bool> SetRangeLogLevel(LogEventLevel newRangeLogLevel)
    {
        return await base.Publish(topic: "styxlogging/rangeloglevel", payload: System.Text.Json.JsonSerializer.Serialize(new InfrastructureModel.Messages.StyxLoggingLevelChangedMessage(newRangeLogLevel), SystemTextOptions.Options), isRetainedMessage: true);
    }

    /// <summary>
    /// Checks once right away, so a level that is already below Fatal raises its error at once
    /// rather than waiting for the next change.
    /// </summary>
    public void ActivateWarnOnRangeLogLevelTooExplicit()
    {
        _warnOnRangeLogLevelTooExplicit = true;
        CheckRangeLogLevelAndRaiseErrorIfNeeded();
    }
    
    /// <summary>
    /// Serilog levels are ordered Verbose &lt; Debug &lt; Information &lt; Warning &lt; Error &lt;
    /// Fatal. Any level below Fatal raises StyxRangeLogLevelActive. For example, Information raises
    /// the error with "Information" in its description, while Fatal clears it.
    /// </summary>
    private void CheckRangeLogLevelAndRaiseErrorIfNeeded()
    {
        if (CurrentRangeLogLevel < LogEventLevel.Fatal)
        {
            var errorHandler = BravorioErrorHandler.GetInstance();
            var raisedError = new BravorioRaisedError
            {
                BravorioErrorCode = BravorioErrorCodes.StyxRangeLogLevelActive,
                CustomDescription = "Current range LogLevel is {RangeLogLevel}",
                DescriptionObjects = [CurrentRangeLogLevel.ToString()]
            };
            errorHandler.RaiseError(raisedError);
        }
        else
        {
            BravorioErrorHandler.GetInstance().ClearError(BravorioErrorCodes.StyxRangeLogLevelActive);
        }
    }

    /// <summary>
    /// The order matters: the cached level is stored first, then the optional error check reads it,
    /// then the logger is adjusted, and only then are listeners notified.
    /// </summary>
    private void OnStyxLoggingLevelChanged(string payload)
    {
        InfrastructureModel.Messages.StyxLoggingLevelChangedMessage? styxLoggingMessage;
        try
        {
            styxLoggingMessage = System.Text.Json.JsonSerializer.Deserialize<InfrastructureModel.Messages.StyxLoggingLevelChangedMessage>(payload, SystemTextOptions.Options);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to deserialize StyxLoggingLevelChangedMessage {Command}", payload);
            return;
        }

        CurrentRangeLogLevel = styxLoggingMessage.RangeLogLevel;
        
        // Maybe raise Error if range log level explicit
        if (_warnOnRangeLogLevelTooExplicit)
        {
            CheckRangeLogLevelAndRaiseErrorIfNeeded();
        }
        // Passes the range level to the log behaviour. The method name indicates the lower of the
        // range and local levels is applied, but that logic lives elsewhere.
        _logBehaviour.SetLogLevelToLowerLevelOfRangeAndSettings(styxLoggingMessage.RangeLogLevel);

        InfrastructureModel.EventArgs.StyxLoggingLevelChangedEventArgs eventArgs = new(styxLoggingMessage.RangeLogLevel);
        
        RangeLogLevelChanged?.Invoke(this, eventArgs);
    }

    /// <summary>
    /// Builds one event in Seq compact JSON form and publishes it on a topic built from the routing
    /// parts. Any empty routing part or empty text drops the message with an Information log. The
    /// publish result is not returned.
    /// </summary>
    public async Task SendLogMessageToSeq(string domain, string model, string filter, string messageText, LogEventLevel logLevel, IDictionary<string, object>? customProperties)
    {
        if (string.IsNullOrEmpty(domain) || string.IsNullOrEmpty(model) || string.IsNullOrEmpty(filter) || string.IsNullOrEmpty(messageText))
        {
            Log.Information("Message is not send to Seq because domain, model, filter or messageText is empty");
            return;
        }
        
        // @t is the UTC timestamp in round-trip form, @l is the level name such as Warning, and
        // @mt is the message template.
        var propertyDictionary = new Dictionary<string, object>
        {
            { "@t", DateTimeOffset.UtcNow.ToString("o") },
            { "@l", Enum.GetName(typeof(LogEventLevel), logLevel)! },
            { "@mt", messageText }
        };

        if (customProperties != null)
        {
            foreach (var customProperty in customProperties)
            {
                // Custom properties cannot overwrite @t, @l or @mt, because existing keys are
                // skipped.
                if (!propertyDictionary.ContainsKey(customProperty.Key))
                {
                    propertyDictionary.Add(key: customProperty.Key, value: customProperty.Value);
                }
            }
        }
        
        var propertyDictionarySerialized = System.Text.Json.JsonSerializer.Serialize(propertyDictionary, SystemTextOptions.Options);
        
        // For example, domain a, model b and filter c give the topic log/a/b/c.
        var topic = $"log/{domain}/{model}/{filter}";
        await base.Publish(topic, propertyDictionarySerialized);
    }

    // endregion

    // region TriggerScreenshot

    private event EventHandler<InfrastructureModel.EventArgs.TriggerScreenshotReceivedEventArgs>? TriggerScreenshotReceived;

    /// <summary>
    /// A null message returns false without publishing. Requests are not retained, so only clients
    /// that are connected at that moment receive them.
    /// </summary>
    public async Task<bool> PublishTriggerScreenshotRequested(TriggerScreenshotMessage message)
    {
        if (message == null)
        {
            return false;
        }
        
        var msgSerialized = System.Text.Json.JsonSerializer.Serialize(message, SystemTextOptions.Options);
        if (await base.Publish(topic: "range/triggerscreenshot", payload: msgSerialized))
        {
            Log.Information("Request Screenshot published");
            return true;
        }
        return false;
    }

    public async Task SubscribeToTriggerScreenshotRequested(EventHandler<InfrastructureModel.EventArgs.TriggerScreenshotReceivedEventArgs> handler)
    {
        if (TriggerScreenshotReceived == null)
        {
            TriggerScreenshotReceived += handler;
            await base.Subscribe("range/triggerscreenshot", (sender, args) =>
            {
                OnTriggerScreenshotReceived(args.Payload);
            });
        }
        else
        {
            TriggerScreenshotReceived += handler;
        }
    }

    private void OnTriggerScreenshotReceived(string payload)
    {
        TriggerScreenshotMessage? screenshotMessage;
        try
        {
            screenshotMessage = System.Text.Json.JsonSerializer.Deserialize<TriggerScreenshotMessage>(payload, SystemTextOptions.Options);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to deserialize screenshot requested message. {payload}", payload);
            return;
        }

        InfrastructureModel.EventArgs.TriggerScreenshotReceivedEventArgs eventArgs = new(screenshotMessage);
        TriggerScreenshotReceived?.Invoke(this, eventArgs);
    }

    // endregion

    // region VendorTheme

    public event EventHandler<InfrastructureModel.EventArgs.VendorChangedEventArgs>? VendorThemeChanged;

    /// <summary>
    /// Left at the default enum value unless the settings object exposes VendorThemeSettings, in
    /// which case InitializeAsync loads it from the options.
    /// </summary>
    public Vendor CurrentVendorTheme { get; private set;}

    /// <summary>
    /// Runs from the constructor. It subscribes to the connection status and range control
    /// wildcards, registers internal handlers for the timezone and cloud environment topics, and
    /// subscribes to the log level topic. It subscribes to vendor and language topics only when the
    /// settings type has matching properties.
    /// </summary>
    private async Task InitializeAsync()
    {
        // The MQTT # wildcard matches every subtopic, so one handler receives all connection
        // status and all range control messages.
        await base.Subscribe("discovery/connectionstatus/#", ConnectionStatus_SubscribedMessageReceived);
        await base.Subscribe("rangecontrol/#", RangeControlMessageReceived);
        
        // Registered as the first timezone handler, so it owns the broker subscription. Later
        // SubscribeToTimezoneChanged calls only add handlers.
        await SubscribeToTimezoneChanged((sender, args) =>
        {
            CurrentTimeZone = args.Timezone;
        });

        await SubscribeToSCloudInteractionChanged((_, args) =>
        {
            if (!string.IsNullOrEmpty(args.SCloudEnvironment))
            {
                // The environment arrives as an enum name. Enum.Parse throws for a name that
                // SCloudEnvironmentSettings does not define, and an empty name leaves the property
                // unchanged.
                CurrentSCloudEnvironment = (SCloudEnvironmentSettings)Enum.Parse(typeof(SCloudEnvironmentSettings), args.SCloudEnvironment);
            }
        });

        if (_logBehaviour != null)
        {
            await base.Subscribe("styxlogging/rangeloglevel", (sender, args) =>
            {
                OnStyxLoggingLevelChanged(args.Payload);
            });
        }

        // Reflection checks whether the current settings object has a property named exactly
        // VendorThemeSettings. Only then are the theme options resolved and the vendor topic
        // subscribed.
        if (_telvedorSettingsStorage != null && _telvedorSettingsStorage.CurrentSettingsObject.GetType().GetProperties().Any(x => x.Name.Equals("VendorThemeSettings")))
        {
            var vendorThemeSettings = _serviceProvider.GetRequiredService<IOptions<VendorThemeSettings>>();
            CurrentVendorTheme = vendorThemeSettings.Value.VendorTheme;

            await base.Subscribe("range/vendorchange", (sender, args) =>
            {
                OnVendorChanged(args.Payload);
            });
        }
        
        // The flag is set before subscribing, so SubscribeToRangeLanguageChanged only adds
        // handlers and does not subscribe a second time.
        if (_telvedorSettingsStorage != null && _telvedorSettingsStorage.CurrentSettingsObject.GetType().GetProperties().Any(x => x.Name.Equals("RangeLanguageSettings")))
        {
            var rangeLanguageSettings = _serviceProvider.GetRequiredService<IOptions<RangeLanguageSettings>>();
            RangeLanguageIdentifier = rangeLanguageSettings.Value.RangeLanguageIdentifier;

            _rangeLanguageTopicSubscribed = true;
            await base.Subscribe("range/rangelanguagechange", (sender, args) =>
            {
                OnRangeLanguageChanged(args.Payload);
            });
        }
    }

    public async Task<bool> SetVendorTheme(Vendor newVendorTheme)
    {
        // Retained, so clients that connect later receive the last theme. CurrentVendorTheme
        // changes only when OnVendorChanged handles the message coming back.
        return await base.Publish(topic: "range/vendorchange", payload: System.Text.Json.JsonSerializer.Serialize(new InfrastructureModel.Messages.VendorChangedMessage(newVendorTheme), SystemTextOptions.Options), isRetainedMessage: true);
    }

    private void OnVendorChanged(string payload)
    {
        InfrastructureModel.Messages.VendorChangedMessage? vendorChangeMessage;
        try
        {
            vendorChangeMessage = System.Text.Json.JsonSerializer.Deserialize<InfrastructureModel.Messages.VendorChangedMessage>(payload, SystemTextOptions.Options);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to deserialize Vendor Changed {Command}", payload);
            return;
        }

        if (vendorChangeMessage == null)
        {
            return;
        }

        // A theme equal to the current one, such as the value just loaded from settings, causes
        // neither a settings write nor an event.
        if (vendorChangeMessage.Vendor == CurrentVendorTheme)
        {
            return;
        }

        CurrentVendorTheme = vendorChangeMessage.Vendor;
        // Persists the new theme under the VendorThemeSettings.VendorTheme path before listeners
        // are notified.
        _telvedorSettingsStorage.UpdateSpecificCustomerSetting(this, "VendorThemeSettings.VendorTheme", vendorChangeMessage.Vendor);
        
        InfrastructureModel.EventArgs.VendorChangedEventArgs eventArgs = new(vendorChangeMessage.Vendor);
        
        VendorThemeChanged?.Invoke(this, eventArgs);
    }
    // endregion VendorTheme
    // region RangeLanguage

    public event EventHandler<RangeLanguageChangedEventArgs>? RangeLanguageChanged;
    /// <summary>
    /// Shared between InitializeAsync and SubscribeToRangeLanguageChanged so that only one broker
    /// subscription exists for the language topic.
    /// </summary>
    private bool _rangeLanguageTopicSubscribed;

    public async Task<bool> PublishRangeLanguageChanged(RangeLanguageChangedMessage rangeLanguageChangedMessage)
    {
        return await base.Publish(topic: "range/rangelanguagechange", payload: System.Text.Json.JsonSerializer.Serialize(rangeLanguageChangedMessage, SystemTextOptions.Options), isRetainedMessage: true);
    }

    public async Task SubscribeToRangeLanguageChanged(EventHandler<RangeLanguageChangedEventArgs> handler)
    {
        // InitializeAsync may already hold the topic subscription; a second one would handle
        // every message twice.
        if (RangeLanguageChanged == null && !_rangeLanguageTopicSubscribed)
        {
            _rangeLanguageTopicSubscribed = true;
            RangeLanguageChanged += handler;
            await base.Subscribe("range/rangelanguagechange", (sender, args) =>
            {
                OnRangeLanguageChanged(args.Payload);
            });
        }
        else
        {
            RangeLanguageChanged += handler;
        }
    }

    private void OnRangeLanguageChanged(string payload)
    {
        InfrastructureModel.Messages.RangeLanguageChangedMessage? rangeLanguageMessage;
        try
        {
            rangeLanguageMessage = System.Text.Json.JsonSerializer.Deserialize<InfrastructureModel.Messages.RangeLanguageChangedMessage>(payload, SystemTextOptions.Options);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to deserialize Range Language Changed {Command}", payload);
            return;
        }
        
        // The identifier is cached and written to settings without validation. A failed settings
        // write is only logged, and listeners are still notified.
        RangeLanguageIdentifier = rangeLanguageMessage?.LanguageIdentifier!;
        try
        {
            _telvedorSettingsStorage.UpdateSpecificCustomerSetting(this, "RangeLanguageSettings.RangeLanguageIdentifier", rangeLanguageMessage?.LanguageIdentifier!);
        }
        catch (Exception e)
        {
            Log.Warning(e, "InfrastructureNorroZaClient/OnRangeLanguageChanged: failed to update RangeLanugageIdentifier ({languageIdentifier}) in settings", rangeLanguageMessage?.LanguageIdentifier);
        }

        RangeLanguageChangedEventArgs eventArgs = new(rangeLanguageMessage?.LanguageIdentifier);
        RangeLanguageChanged?.Invoke(this, eventArgs);
    }
    
    // endregion RangeLanguage

    // region SCloudInteractionChanged

    private event EventHandler<InfrastructureModel.EventArgs.SCloudInteractionChangedEventArgs>? SCloudInteractionChanged;

    /// <summary>
    /// Null means no cloud environment is set. An empty payload on the interaction topic sets it
    /// back to null.
    /// </summary>
    public SCloudEnvironmentSettings? CurrentSCloudEnvironment { get; set; }

    public async Task<bool> PublishSCloudInteractionChanged(InfrastructureModel.Messages.SCloudInteractionChangedMessage sCloudInteractionChangedMessage)
    {
        // A message without an environment publishes an empty retained payload. Under MQTT this
        // clears the retained message, and subscribers get an empty payload that
        // OnSCloudInteractionChanged treats as a reset.
        return sCloudInteractionChangedMessage.SCloudEnvironment.HasValue 
            ? await base.Publish(topic: "range/scloudinteraction", payload: System.Text.Json.JsonSerializer.Serialize(sCloudInteractionChangedMessage, SystemTextOptions.Options), true) 
            : await base.Publish(topic: "range/scloudinteraction", string.Empty, isRetainedMessage: true);
    }

    public async Task SubscribeToSCloudInteractionChanged(EventHandler<InfrastructureModel.EventArgs.SCloudInteractionChangedEventArgs> handler)
    {
        if (SCloudInteractionChanged == null)
        {
            SCloudInteractionChanged += handler;
            await base.Subscribe("range/scloudinteraction", (sender, args) =>
            {
                OnSCloudInteractionChanged(args.Payload);
            });
        }
        else
        {
            SCloudInteractionChanged += handler;
        }
    }

    /// <summary>
    /// An empty payload resets the environment and notifies with a null name. Otherwise the
    /// environment is stored and, if it has a value, the server, port and addresses derived from it
    /// are written into each of the four settings paths that exist.
    /// </summary>
    private void OnSCloudInteractionChanged(string payload)
    {
        if (string.IsNullOrEmpty(payload))
        {
            CurrentSCloudEnvironment = null;
            SCloudInteractionChanged?.Invoke(this, new InfrastructureModel.EventArgs.SCloudInteractionChangedEventArgs(null!));
            return;
        }
        InfrastructureModel.Messages.SCloudInteractionChangedMessage? sCloudInteractionMessage;
        try
        {
            sCloudInteractionMessage = System.Text.Json.JsonSerializer.Deserialize<InfrastructureModel.Messages.SCloudInteractionChangedMessage>(payload, SystemTextOptions.Options);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to deserialize SCloudInteraction Changed {Command}", payload);
            return;
        }

        CurrentSCloudEnvironment = sCloudInteractionMessage!.SCloudEnvironment;

        if (CurrentSCloudEnvironment.HasValue)
        {
            // Each settings group is updated only when SettingExist reports its path, so a service
            // without that group is left untouched.
            if (_telvedorSettingsStorage.SettingExist("RangesNorroZaSettings.MqttNorroZaSettings"))
            {
                var mqttNorroZaSettings = RangesNorroZaSettingsFactory.Create(CurrentSCloudEnvironment.Value);
                _telvedorSettingsStorage.UpdateSpecificCustomerSetting(this, "RangesNorroZaSettings.MqttNorroZaSettings.MqttTcpServer", mqttNorroZaSettings.MqttTcpServer);
                _telvedorSettingsStorage.UpdateSpecificCustomerSetting(this, "RangesNorroZaSettings.MqttNorroZaSettings.MqttPort", mqttNorroZaSettings.MqttPort);
            }    
            if (_telvedorSettingsStorage.SettingExist("RangeCloudServicesClientSettings.RangeCloudServicesAddress"))
            {
                string cloudServicesAddress = RangeCloudServicesSettingsFactory.Create(CurrentSCloudEnvironment.Value);
                _telvedorSettingsStorage.UpdateSpecificCustomerSetting(this, "RangeCloudServicesClientSettings.RangeCloudServicesAddress", cloudServicesAddress);
            }
            if (_telvedorSettingsStorage.SettingExist("SCloudInteractionSettings.SCloudEnvironmentSettings"))
            {
                _telvedorSettingsStorage.UpdateSpecificCustomerSetting(this, "SCloudInteractionSettings.SCloudEnvironmentSettings", CurrentSCloudEnvironment.Value);
            }
            
            if (_telvedorSettingsStorage.SettingExist("StyxNetworkMediatorClientSettings.StyxNetworkMediatorAddress"))
            {
                string styxNetworkMasterAddress = StyxNetworkMasterSettingsFactory.Create(CurrentSCloudEnvironment.Value);
                _telvedorSettingsStorage.UpdateSpecificCustomerSetting(this, "StyxNetworkMediatorClientSettings.StyxNetworkMediatorAddress", styxNetworkMasterAddress);
            }
        }
        // Passes the enum name, or null when there is no environment. The InitializeAsync handler
        // parses this name back into the enum.
        SCloudInteractionChanged?.Invoke(this, new InfrastructureModel.EventArgs.SCloudInteractionChangedEventArgs(CurrentSCloudEnvironment?.ToString()!));
    }

    // endregion

    // region RangeStatus
    
    public event EventHandler<InfrastructureModel.RangeStatus>? RangeStatusChanged;
    public event EventHandler? RangeShutdownRequestReceived;

    /// <summary>
    /// Returns a deep copy, so callers cannot change the cached status. The internal instance
    /// changes only through UpdateInstance in RangeControlMessageReceived.
    /// </summary>
    public InfrastructureModel.RangeStatus CurrentRangeStatus => _currentRangeStatus.DeepClone();

    /// <summary>
    /// Sets the current status of the range to closed - Every Client should close itself after this message is received
    /// </summary>
    /// <param name="rangeClosed">Marks the Range as closed or not</param>
    /// <returns>true, if message is sent successfully</returns>
    public async Task<bool> SetRangeClosed(bool rangeClosed)
    {
        // Works on a copy, so local state is unchanged until the retained status comes back
        // through the range control subscription.
        InfrastructureModel.RangeStatus newRangeStatus = _currentRangeStatus.DeepClone();
        newRangeStatus.IsRangeClosed = rangeClosed;
        var result = await base.Publish(topic: "rangecontrol/rangestatus", payload: System.Text.Json.JsonSerializer.Serialize(newRangeStatus, SystemTextOptions.Options), isRetainedMessage: true);
        if (result)
        {
            Log.Information(rangeClosed ? "Global Range Status : Setting Range to closed" : "Global Range Status : Opening Range up again");
        }
        return result;
    }

    public async Task<bool> SendRangeShutDown()
    {
        // Not retained, so the shutdown reaches only clients that are connected when it is sent.
        var result = await base.Publish(topic: "rangecontrol/rangeshutdown", payload: string.Empty);
        if (result)
        {
            Log.Information("Sending Shutdown on whole Range");
        }
        return result;
    }
    
    /// <summary>
    /// Dispatches on the exact topic, because the wildcard subscription delivers every range
    /// control subtopic. Unknown subtopics are logged as warnings.
    /// </summary>
    private void RangeControlMessageReceived(object? sender, SubscribeMessageReceivedEventArgs e)
    {
        try
        {
            switch (e.Topic)
            {
                case "rangecontrol/rangestatus":
                    var newRangeStatus = System.Text.Json.JsonSerializer.Deserialize<InfrastructureModel.RangeStatus>(e.Payload, SystemTextOptions.Options);
                    // Updates the cached instance in place, so the readonly field keeps pointing
                    // at the same object. Listeners get a clone.
                    _currentRangeStatus.UpdateInstance(newRangeStatus);
                    RangeStatusChanged?.Invoke(this, _currentRangeStatus.DeepClone());
                    break;
                case "rangecontrol/rangeshutdown":
                    RangeShutdownRequestReceived?.Invoke(this, EventArgs.Empty);
                    break;
                default: 
                    Log.Warning("Unknown RangeControl Topic: {RangeControlTopic} possibly there are incompatible Versions on the range", e.Topic);
                    break;
            }
            
        }
        catch (Exception ex)
        {
            // Any exception in this method, whether from deserializing or from a listener, ends up
            // in this warning.
            Log.Warning(ex, "Could not parse RangeStatus Payload: {RangeStatusPayload} possibly there are incompatible Versions on the range", e.Payload);
        }
    }

    // endregion

    public async Task<bool> PublishRangeIdChanged(InfrastructureModel.RangeIdDescriptor rangeIdMessage)
    {
        // Retained, so clients that connect later receive the last range id.
        return await base.Publish(topic: "range/rangeidchange", payload: System.Text.Json.JsonSerializer.Serialize(rangeIdMessage, SystemTextOptions.Options), isRetainedMessage: true);
    }

    public async Task SubscribeToRangeIdChanged(EventHandler<RangeIdChangedEventArgs> handler)
    {
        if (RangeIdChanged == null)
        {
            RangeIdChanged += handler;
            await base.Subscribe("range/rangeidchange", (sender, args) =>
            {
                OnRangeIdChanged(args.Payload);
            });
        }
        else
        {
            RangeIdChanged += handler;
        }
    }

    /// <summary>
    /// A decoded descriptor replaces CurrentRangeId before listeners are notified. A payload that
    /// fails to deserialize leaves the id as it was.
    /// </summary>
    private void OnRangeIdChanged(string payload)
    {
        InfrastructureModel.RangeIdDescriptor? rangeIdChangedMessage;
        try
        {
            rangeIdChangedMessage = System.Text.Json.JsonSerializer.Deserialize<InfrastructureModel.RangeIdDescriptor>(payload, SystemTextOptions.Options);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Failed to deserialize Range Id Changed {Command}", payload);
            return;
        }
        
        CurrentRangeId = rangeIdChangedMessage;

        InfrastructureModel.EventArgs.RangeIdChangedEventArgs eventArgs = new(rangeIdChangedMessage);
        RangeIdChanged?.Invoke(this, eventArgs);
    }

    /// <summary>
    /// Private, so handlers can only be added through SubscribeToRangeIdChanged, which also creates
    /// the broker subscription for the first one.
    /// </summary>
    private event EventHandler<InfrastructureModel.EventArgs.RangeIdChangedEventArgs>? RangeIdChanged;
}
