/*
 * Holds MQTT topic strings as compile-time constants, grouped by feature region. Most are literal
 * paths. The range control topics are built by concatenating a shared prefix, and two entries are
 * subscription filters that use MQTT wildcards. Because C# inlines constants into every assembly
 * that references them, changing a value takes effect in a consumer only after that consumer is
 * rebuilt.
 */
namespace NorroZa.Mqtt.Infrastructure.InfrastructureTopics;

// ReSharper disable once InconsistentNaming
public static class InfrastructureTopicConstants
{
    #region Time

    /// <summary>
    /// All time topics share the styxtime/ prefix, so one subscription to styxtime/# would receive
    /// every one of them, including the reply and time jump topics.
    /// </summary>
    public const string DateTimeUtcChangeTopic = "styxtime/datetimeutc";
    public const string TimezoneChangeTopic = "styxtime/timezone";
    public const string TimezonePosixChangeTopic = "styxtime/timezoneposix";
    public const string StyxTimeCommandTopic = "styxtime/command";
    public const string StyxTimeCommandReplyTopic = "styxtime/reply";
    public const string StyxTimeTimeJumpDetectedTopic = "styxtime/timejumpdetected";

    #endregion

    #region BravorioUpdate

    /// <summary>
    /// The wire strings use the siusupdate prefix; only the string, not the constant name, reaches
    /// the broker.
    /// </summary>
    public const string BravorioUpdateResponseTopic = "siusupdate/clientresponse";
    public const string BravorioUpdateClientRequestTopic = "siusupdate/clientrequest";
    public const string BravorioUpdateServerRequestTopic = "siusupdate/serverrequest";

    #endregion

    #region BravorioSettings

    public const string BravorioSettingsResponseTopic = "siussettings/clientresponse";
    public const string BravorioSettingsClientRequestTopic = "siussettings/clientrequest";
    public const string BravorioSettingsServerRequestTopic = "siussettings/serverrequest";

    #endregion

    #region Range Configurator

    public const string RangeConfiguratorClientRequestTopic = "rangeconfigurator/clientrequest";
    public const string RangeConfiguratorWarningsDiscoveryRequestTopic = "rangeconfigurator/warningdiscovery";
    public const string RangeConfiguratorServiceDiscoveryRequestTopic = "rangeconfigurator/servicediscovery";
    public const string RangeConfiguratorGroupDiscoveryRequestTopic = "rangeconfigurator/groupdiscovery";
    public const string RangeConfiguratorClientInformationTopic = "rangeconfigurator/clientinformation";
    public const string RangeConfiguratorServerInformationTopic = "rangeconfigurator/serverinformation";

    #endregion

    #region Group Configurator

    public const string RangeControlStationClientRequestTopic = "rangecontrolstation/clientrequest";
    public const string RangeControlStationClientResponseTopic = "rangecontrolstation/clientresponse";
    /// <summary>
    /// Sits one level below rangecontrolstation/config, so an exact subscription to the config
    /// topic does not receive it, while rangecontrolstation/config/# would.
    /// </summary>
    public const string RangeControlStationDeviceConfigChangedTopic = "rangecontrolstation/config/change";
    public const string RangeControlStationDevicesConfigTopic = "rangecontrolstation/config";

    #endregion

    #region Shutdown

    /// <summary>
    /// A different topic from GlobalRangeShutdownTopic, and outside rangecontrol/, so
    /// RangeControlSubscriptionTopic does not match it.
    /// </summary>
    public const string ShutdownTopic = "styxpower/globalshutdown";

    #endregion

    #region ShotStatistics

    public const string ShotStatisticsShotTopic = "shotstatistics/shot";

    #endregion

    #region Range Log Level

    public const string StyxLoggingRangeLogLevelTopic = "styxlogging/rangeloglevel";

    #endregion

    #region Range Status

    /// <summary>
    /// Ends in a slash so the concatenations below become rangecontrol/rangestatus and
    /// rangecontrol/rangeshutdown, which the compiler folds into constant strings.
    /// </summary>
    public const string RangeControlPrefixTopic = "rangecontrol/";
    public const string GlobalRangeStatusTopic = RangeControlPrefixTopic + "rangestatus";
    public const string GlobalRangeShutdownTopic = RangeControlPrefixTopic + "rangeshutdown";
    /// <summary>
    /// Multi-level wildcard filter matching every topic under rangecontrol/, including both range
    /// status and range shutdown; it can only be used to subscribe, since MQTT does not allow
    /// wildcards in published topic names.
    /// </summary>
    public const string RangeControlSubscriptionTopic = RangeControlPrefixTopic + "#";

    #endregion

    #region Vendor Theme

    public const string VendorChangedTopic = "range/vendorchange";

    #endregion

    #region RangeLanguage

    public const string RangeLanguageChangedTopic = "range/rangelanguagechange";

    #endregion

    #region Range ID

    public const string RangeIdChangedTopic = "range/rangeidchange";

    #endregion

    #region SCloud Interaction

    public const string SCloudInteractionChangedTopic = "range/scloudinteraction";

    #endregion

    #region Range Notification

    /// <summary>
    /// RangeNotificationSubTopicConstants appends its suffixes to this root; the root has no
    /// trailing slash, so each suffix starts with one.
    /// </summary>
    public const string RangeNotificationTopicRoot = "range/notification";

    #endregion

    #region Trigger Screenshot

    public const string RangeTriggerScreenshotTopic = "range/triggerscreenshot";
    public const string RangeScreenshotBackchannelFromDevice = "range/screenshot";

    #endregion

    #region Range Communication Stress Test

    public const string RangeStressTest = "range/stresstest";

    #endregion

    #region RangeStressTestResult

    /// <summary>
    /// Nested under range/stresstest, so an exact subscription to RangeStressTest does not receive
    /// results.
    /// </summary>
    public const string RangeStressTestResult = "range/stresstest/result";

    #endregion

    #region RangeUpdateAvailable

    /// <summary>
    /// Written out as a literal, yet it equals RangeNotificationTopicRoot plus
    /// /rangeupdate/updateavailable, the same string as RangeUpdateAvailableSubTopic; changing only
    /// one makes them differ.
    /// </summary>
    public const string RangeUpdateAvailable = "range/notification/rangeupdate/updateavailable";

    #endregion

    #region MockDevicesService

    public const string MockDevicesServiceRequestTopic = "mockdevicesservice/request/create";

    public const string MockDevicesServiceDeleteTopic = "mockdevicesservice/request/delete";

    public const string MockDevicesServiceStartTopic = "mockdevicesservice/request/start";

    #endregion

    #region Restriction Mode

    public const string RestrictionModeTopic = "range/restriction-mode-settings";

    public const string RestrictionModeUnblockTopic = "range/restriction-mode-unblock";

    #endregion

    #region Field Test

    public const string StartFieldTestTopic = "serviceinteraction/request/fieldtest";

    /// <summary>
    /// Subscription filter: + matches exactly one level between information and fieldtest, and #
    /// matches fieldtest itself and anything below it, for example
    /// serviceinteraction/information/a/fieldtest/status.
    /// </summary>
    public const string FieldTestStatusTopic = "serviceinteraction/information/+/fieldtest/#";

    #endregion
}
