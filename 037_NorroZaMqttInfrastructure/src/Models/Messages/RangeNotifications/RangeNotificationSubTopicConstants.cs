/*
 * Builds full notification topics by appending fixed suffixes to the shared range/notification
 * root. Each constant is therefore a complete topic, not a relative sub-path.
 */
using NorroZa.Mqtt.Infrastructure.InfrastructureTopics;

namespace NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;

public static class RangeNotificationSubTopicConstants
{
    #region Null messages

    /// <summary>
    /// Resolves to range/notification/null, a topic of its own beside the other notification
    /// topics.
    /// </summary>
    public const string NullSubTopic = InfrastructureTopicConstants.RangeNotificationTopicRoot + "/null";

    #endregion

    #region IRangeUpdate

    /// <summary>
    /// Resolves to range/notification/rangeupdate/updateavailable, the same string as
    /// InfrastructureTopicConstants.RangeUpdateAvailable, which is written as a literal there.
    /// </summary>
    public const string RangeUpdateAvailableSubTopic = InfrastructureTopicConstants.RangeNotificationTopicRoot +
                                                          "/rangeupdate/updateavailable";

    #endregion

    #region IRangeOpenClosedStatus

    public const string RangeOpenClosedStatusSubTopic = InfrastructureTopicConstants.RangeNotificationTopicRoot +
                                                        "/rangeopenclosedstatus";

    #endregion

    #region IRangeHealthCheckMessage

    public const string RangeHealthCheckMessageTopic = InfrastructureTopicConstants.RangeNotificationTopicRoot +
                                                        "/healthcheck";

    #endregion
}
