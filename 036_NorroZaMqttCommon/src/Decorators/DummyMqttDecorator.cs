/*
 * A decorator with no effect: it leaves the client options unchanged, and its connect and
 * disconnect hooks return completed tasks at once.
 */
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Extensions.ManagedClient;
using NorroZa.Mqtt.Common.Interfaces;

namespace NorroZa.Mqtt.Common.Decorators;

public class DummyMqttDecorator : IInfrastructureRangesNorroZaClientMqttDecorator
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
        return Task.CompletedTask;
    }
}
