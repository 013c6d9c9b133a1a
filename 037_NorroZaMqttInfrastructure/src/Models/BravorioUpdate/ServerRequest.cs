/*
 * Pairs a message type, written in JSON by its enum name, with a payload kept as a raw string.
 */
using System.Text.Json.Serialization;

namespace NorroZa.Mqtt.Infrastructure.Models.BravorioUpdate;

public class ServerRequest
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public MessageType MessageType { get; set; }

    public string Payload { get; set; }
}
