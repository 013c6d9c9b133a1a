/*
 * Hooks that adjust the MQTT client options builder and run asynchronous work when a managed
 * client connects or disconnects.
 */
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Extensions.ManagedClient;

namespace NorroZa.Mqtt.Common.Interfaces;

public interface IMqttDecorator
{
    void ConfigureMqttClientOptions(MqttClientOptionsBuilder mqttClientOptionsBuilder);
    Task OnConnected(IManagedMqttClient managedMqttClient);
    Task OnDisconnected(IManagedMqttClient managedMqttClient);
}
