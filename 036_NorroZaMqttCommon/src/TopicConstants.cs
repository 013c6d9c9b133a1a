/*
 * Holds shared MQTT topic strings, here the connection status discovery topic.
 */
namespace NorroZa.Mqtt.Common;

public static class TopicConstants
{
    public const string ConnectionStatusTopic = "discovery/connectionstatus";
}
