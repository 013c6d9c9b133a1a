namespace NorroZa.Common.Interfaces;

/// <summary>
/// Marks a request that travels over MQTT.
/// </summary>
public interface IMqttRequest
{
}
