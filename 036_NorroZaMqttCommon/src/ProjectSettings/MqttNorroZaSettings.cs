/*
 * Broker connection settings; the port defaults to 1883 and the keep-alive period stays null
 * unless set.
 */
namespace NorroZa.Mqtt.Common.ProjectSettings;

public class MqttNorroZaSettings
{
    public string MqttTcpServer { get; set; }
    public int MqttPort { get; set; } = 1883;
    public int? KeepAlivePeriodInS { get; set; }
}
