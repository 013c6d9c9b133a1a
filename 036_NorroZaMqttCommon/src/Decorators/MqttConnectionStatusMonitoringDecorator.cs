/*
 * Keeps a service's connection status visible on the broker through an injected discovery. Before
 * connecting, it registers a retained Disconnected status as the last-will message. The broker
 * publishes that message if the client drops without a clean disconnect. After each connect, it
 * enqueues a retained Connected status on the same topic, which replaces the will's payload.
 */
using System.Buffers;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Extensions.ManagedClient;
using NorroZa.Common;
using NorroZa.Mqtt.Common.Decorators.ConnectionStatusDiscovery;
using NorroZa.Mqtt.Common.Interfaces;

namespace NorroZa.Mqtt.Common.Decorators;

public class MqttConnectionStatusMonitoringDecorator : IMqttDecorator
{
    private readonly IMqttConnectionStatusDiscovery _mqttConnectionStatusDiscovery;

    public MqttConnectionStatusMonitoringDecorator(IMqttConnectionStatusDiscovery mqttConnectionStatusDiscovery)
    {
        _mqttConnectionStatusDiscovery = mqttConnectionStatusDiscovery;
    }

    /// <summary>
    /// The will belongs to the connect options, so this must run before the builder produces them.
    /// </summary>
    public void ConfigureMqttClientOptions(MqttClientOptionsBuilder mqttClientOptionsBuilder)
    {
        // any actions on client options need to happen before this
        var disconnectedConnectionStatusMessage = _mqttConnectionStatusDiscovery.GetConnectionStatusMessage(ConnectionStatus.Disconnected);

        mqttClientOptionsBuilder.WithWillTopic(disconnectedConnectionStatusMessage.Topic);
        mqttClientOptionsBuilder.WithWillPayload(disconnectedConnectionStatusMessage.Payload.ToArray());
        mqttClientOptionsBuilder.WithWillRetain(disconnectedConnectionStatusMessage.Retain);
    }

    /// <summary>
    /// The message is queued on the managed client rather than sent directly.
    /// </summary>
    public async Task OnConnected(IManagedMqttClient managedMqttClient)
    {
        var connectedConnectionStatusMessage = _mqttConnectionStatusDiscovery.GetConnectionStatusMessage(ConnectionStatus.Connected);

        await managedMqttClient.EnqueueAsync(connectedConnectionStatusMessage);
    }

    public Task OnDisconnected(IManagedMqttClient managedMqttClient)
    {
        // don't want to publish anything when disconnected
        return Task.CompletedTask;
    }
}
