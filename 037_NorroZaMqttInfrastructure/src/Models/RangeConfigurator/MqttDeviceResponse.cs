/*
 * Same shape as the device payload, but the payload is bound to the type argument T.
 */
using JetBrains.Annotations;

namespace NorroZa.Mqtt.Infrastructure.Models.RangeConfigurator;

[UsedImplicitly]
public class MqttDeviceResponse<T>
{
    public MessageType MessageType { get; set; }
    public T Payload { get; set; }
}
