/*
 * A service-discovery decorator with no effect: it sets no will, and its connect and disconnect
 * hooks return completed tasks, so no connection status is ever published.
 */
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Extensions.ManagedClient;
using Telvedor.Common;
using Telvedor.Common.Interfaces;
using NorroZa.Common;

namespace NorroZa.Mqtt.Common.Decorators;

public class ServiceDiscoveryMqttDecoratorEmpty : IServiceDiscoveryMqttDecorator
{
    public void ConfigureMqttClientOptions(MqttClientOptionsBuilder mqttClientOptionsBuilder)
    {
    }

    public Task OnConnected(IManagedMqttClient managedMqttClient)
    {
        return Task.CompletedTask;
    }

    public Task OnDisconnected(IManagedMqttClient managedMqttClient)
    {
        // don't want to publish anything when disconnected
        return Task.CompletedTask;
    }
}
