/*
 * Same shape as MqttDevicePayload: a message type plus a payload left as a JsonNode tree.
 */
using System.Text.Json.Nodes;
using JetBrains.Annotations;

namespace NorroZa.Mqtt.Infrastructure.Models.RangeConfigurator;

[UsedImplicitly]
public class MqttServerPayload
{
    public MessageType MessageType { get; set; }
    public JsonNode Payload { get; set; }

}
