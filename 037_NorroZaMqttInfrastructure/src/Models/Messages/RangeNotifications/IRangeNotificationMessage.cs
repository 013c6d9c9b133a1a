/*
 * Contract for a range notification: sub-topic, payload object, optional action URL and an
 * emptiness check.
 */
namespace NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;

public interface IRangeNotificationMessage
{
    string SubTopic { get; }
    object MessageValue { get; }
    string? ActionUrl { get; }
    bool IsEmpty();
}
