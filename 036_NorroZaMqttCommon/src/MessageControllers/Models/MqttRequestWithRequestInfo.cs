/*
 * Carries a serialized request together with the reply topic and correlation id that the requester
 * sets, so that a reply can be routed back and matched to its request.
 */
namespace NorroZa.Mqtt.Common.MessageControllers.Models;

public class MqttRequestWithRequestInfo
{
    public string SerializedMqttRequest { get; set; }
    public string ReplyTo { get; set; }
    public string CorrelationId { get; set; }

    public MqttRequestWithRequestInfo()
    {
        
    }

    public MqttRequestWithRequestInfo(string serializedMqttRequest, string replyTo, string correlationId)
    {
        SerializedMqttRequest = serializedMqttRequest;
        ReplyTo = replyTo;
        CorrelationId = correlationId;
    }
}
