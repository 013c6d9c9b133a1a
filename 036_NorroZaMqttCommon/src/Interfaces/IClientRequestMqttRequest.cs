/*
 * Combines the MQTT and general request contracts and adds a settable command string.
 */
using NorroZa.Common.Interfaces;

namespace NorroZa.Mqtt.Common.Interfaces;

public interface IClientRequestMqttRequest : IMqttRequest, IRequest
{
    string ClientRequestCommand { get; set; }
}
