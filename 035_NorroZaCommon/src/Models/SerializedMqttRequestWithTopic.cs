/*
 * Pairs a serialized request string with the topic it belongs to.
 */
namespace NorroZa.Common.Models;

public class SerializedMqttRequestWithTopic
{
    public string Topic { get; set; }
    
    public string SerializedMqttRequest { get; set; }
}
