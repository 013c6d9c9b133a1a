/*
 * Root settings object whose MQTT section is created with a preset TCP server host. Assigning the
 * property replaces the whole section.
 */
using NorroZa.Mqtt.Common.ProjectSettings;

namespace NorroZa.Mqtt.Infrastructure.ProjectSettings;

public class InfrastructureNorroZaSettings
{
    public MqttNorroZaSettings MqttNorroZaSettings { get; set; } = new MqttNorroZaSettings
    {
        MqttTcpServer = "mqtt-broker.example",
    };
}
