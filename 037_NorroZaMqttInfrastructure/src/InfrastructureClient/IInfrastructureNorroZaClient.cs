/*
 * Defines the range infrastructure client on top of the MQTT client, generic client,
 * connection-monitoring and language-identifier contracts. It exposes snapshots of range state
 * such as log level, vendor theme, status, time zone and range ID. CurrentSCloudEnvironment is the
 * only property with a setter. Most features come as a pair: a Publish method whose Task<bool>
 * reports an outcome, and a Subscribe method that takes an event handler. Log level, vendor theme,
 * range status and shutdown instead pair an event with a setter or send method.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NodaTime;
using Telvedor.Services.LanguagesAndTranslation;
using Telvedor.Services.VendorTheme;
using Serilog.Events;
using BrireVel.Common.ProjectSettings;
using NorroZa.Common.Interfaces;
using NorroZa.Mqtt.Common.BaseClient;
using NorroZa.Mqtt.Common.Interfaces;
using NorroZa.Mqtt.Infrastructure.Models;
using NorroZa.Mqtt.Infrastructure.Models.EventArgs;
using NorroZa.Mqtt.Infrastructure.Models.Messages;
using NorroZa.Mqtt.Infrastructure.Models.ShotStatistic;
using NorroZa.Mqtt.Infrastructure.Models.StyxTimeCommand;

namespace NorroZa.Mqtt.Infrastructure.InfrastructureClient;

public interface IInfrastructureNorroZaClient : IMqttNorroZaClient,
                                                      INorroZaClient,
                                                      IConnectionMonitoring,
                                                      ILanguageIdentifierProvider
{
    LogEventLevel CurrentRangeLogLevel { get; }
    Vendor CurrentVendorTheme { get; }
    RangeStatus CurrentRangeStatus { get; }

    /// <summary>
    ///     Normally the BaseUrl for the SCloud Backend
    ///     Can be null if the URL has not been configured
    /// </summary>
    SCloudEnvironmentSettings? CurrentSCloudEnvironment { get; set; }

    string CurrentTimeZone { get; }
    RangeIdDescriptor CurrentRangeId { get; }
    /// <summary>
    /// A Task property that callers can await; awaiting a Task that has already completed returns
    /// at once.
    /// </summary>
    Task Initialization { get; }
    Task<bool> PublishStyxTimeCommand(StyxTimeCommand command);
    Task SubscribeToStyxTimeCommand(EventHandler<StyxTimeCommandReceivedEventArgs>? handler);
    Task<bool> PublishStyxShotCounter(CountedShotMessage shotMessage);
    Task SubscribeToStyxShotCounterReceived(EventHandler<StyxShotCounterReceivedEventArgs>? handler);
    /// <summary>
    /// Takes a NodaTime DateTimeZone, whereas CurrentTimeZone is exposed only as a plain string.
    /// </summary>
    Task<bool> PublishTimeZoneChange(DateTimeZone timezone);
    Task SubscribeToTimezoneChanged(EventHandler<TimezoneChangedEventArgs>? handler);
    Task<bool> PublishTimeJumpDetected(TimeJumpDetectedMessage timeJumpDetectedMessage);
    Task SubscribeToTimeJumpDetected(EventHandler<TimeJumpDetectedEventArgs>? handler);
    /// <summary>
    /// Takes a System DateTime, and the signature does not enforce its Kind; only the Utc in the
    /// name states what is expected.
    /// </summary>
    Task<bool> PublishDateTimeUtcChange(DateTime dateTimeUtc);
    Task SubscribeToDateTimeUtcChanged(EventHandler<DateTimeUtcChangedEventArgs>? handler);
    Task<bool> PublishRangeLanguageChanged(RangeLanguageChangedMessage message);
    /// <summary>
    /// Takes the fully qualified Telvedor type, naming it apart from any type of the same name in the
    /// imported model namespaces.
    /// </summary>
    Task SubscribeToRangeLanguageChanged(EventHandler<Telvedor.Services.LanguagesAndTranslation.RangeLanguageChangedEventArgs>? handler);
    Task<bool> PublishTriggerScreenshotRequested(TriggerScreenshotMessage message);
    Task SubscribeToTriggerScreenshotRequested(EventHandler<TriggerScreenshotReceivedEventArgs>? handler);
    Task<bool> PublishRangeIdChanged(RangeIdDescriptor rangeIdMessage);
    /// <summary>
    /// The only Subscribe method whose handler parameter is not nullable; every other Subscribe
    /// method takes a nullable handler.
    /// </summary>
    Task SubscribeToRangeIdChanged(EventHandler<RangeIdChangedEventArgs> handler);

    Task<bool> PublishSCloudInteractionChanged(SCloudInteractionChangedMessage sCloudInteractionChangedMessage);
    Task SubscribeToSCloudInteractionChanged(EventHandler<SCloudInteractionChangedEventArgs>? handler);

    #region Range Log Level

    void ActivateWarnOnRangeLogLevelTooExplicit();
    event EventHandler<StyxLoggingLevelChangedEventArgs>? RangeLogLevelChanged;
    Task<bool> SetRangeLogLevel(LogEventLevel newRangeLogLevel);

    #endregion

    #region Vendor Theme

    event EventHandler<VendorChangedEventArgs>? VendorThemeChanged;
    Task<bool> SetVendorTheme(Vendor newVendorTheme);

    #endregion

    #region Range Online/Closed Status

    /// <summary>
    /// The event data is the RangeStatus value itself rather than an EventArgs subclass, while
    /// SetRangeClosed takes only a bool for closed or not closed.
    /// </summary>
    event EventHandler<RangeStatus>? RangeStatusChanged;
    Task<bool> SetRangeClosed(bool rangeClosed);

    #endregion

    #region Shutdown

    /// <summary>
    /// Plain EventHandler, so subscribers learn only that a shutdown request arrived, with no
    /// payload.
    /// </summary>
    event EventHandler? RangeShutdownRequestReceived;
    Task<bool> SendRangeShutDown();
    #endregion

    #region Seq Logging

    /// <summary>
    /// Returns Task rather than Task&lt;bool&gt;, unlike the Publish, Set and send methods, so
    /// callers get no success flag; extra structured fields travel in customProperties as
    /// string-to-object pairs.
    /// </summary>
    Task SendLogMessageToSeq(string              domain,
                             string              model,
                             string              filter,
                             string              messageText,
                             LogEventLevel       logLevel,
                             IDictionary<string, object> customProperties);

    #endregion
}
