/*
 * A request model carrying a single client command string.
 */
using NorroZa.Mqtt.Common.Interfaces;

namespace NorroZa.Mqtt.Common.Models;

public class ClientRequestMqttRequest : IClientRequestMqttRequest
{
    public string ClientRequestCommand { get; set; }
}
