/*
 * A new instance starts with a default broker host already set. Configuration binding can then
 * replace that value.
 */
using NorroZa.Mqtt.Common.ProjectSettings;

namespace NorroZa.Mqtt.Kanopus.ProjectSettings
{
    public class KanopusNorroZaSettings
    {
        public MqttNorroZaSettings MqttNorroZaSettings { get; set; } = new MqttNorroZaSettings()
        {
            MqttTcpServer = "mqtt-broker.example"
        };
    }
}
