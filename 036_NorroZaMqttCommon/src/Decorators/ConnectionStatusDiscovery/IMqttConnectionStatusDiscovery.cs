/*
 * Supplies the MQTT message for a given connection status, along with the service's identifier,
 * name and will topic.
 */
using MQTTnet;
using NorroZa.Common;

namespace NorroZa.Mqtt.Common.Decorators.ConnectionStatusDiscovery;

public interface IMqttConnectionStatusDiscovery
{
    MqttApplicationMessage GetConnectionStatusMessage(ConnectionStatus connectionStatus);
    
    string GetServiceIdentifier();
    
    string GetServiceName();
    
    string WillTopic { get; }
}
