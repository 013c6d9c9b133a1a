/*
 * Publishes a fuller connection-status record for service discovery: MAC address, IP address,
 * hostname, service name, product version and status. The Disconnected record becomes the MQTT
 * last will when the client options are configured. A Connected record is enqueued on the managed
 * client after each connect. Both records are retained on a topic built from the MAC address and
 * the service name, so the latest state stays on the broker. The connect message is rebuilt on
 * every connect, so its timestamp and resolved values reflect that moment.
 */
using System;
using System.Buffers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Extensions.ManagedClient;
using Telvedor.Common;
using Telvedor.Common.Interfaces;
using Telvedor.Common.ProductVersion;
using Serilog;
using NorroZa.Common;
using NorroZa.Mqtt.Common.Interfaces;
using Framework.Json.SystemText;

namespace NorroZa.Mqtt.Common.Decorators;

public class ServiceDiscoveryMqttDecoratorDefault : IServiceDiscoveryMqttDecorator
{
    private readonly IMacAddressResolver _macAddressResolver;
    private readonly IServiceInformationResolver _serviceInformationResolver;
    private readonly IHostnameResolver _hostnameResolver;

    public ServiceDiscoveryMqttDecoratorDefault(
        IMacAddressResolver macAddressResolver, 
        IServiceInformationResolver serviceInformationResolver,
        IHostnameResolver hostnameResolver)
    {
        _macAddressResolver = macAddressResolver;
        _serviceInformationResolver = serviceInformationResolver;
        _hostnameResolver = hostnameResolver;
    }

    /// <summary>
    /// The will payload, including its LastUpdated time, is fixed here. A will published by the
    /// broker therefore carries the time the options were configured, not the time of the drop.
    /// </summary>
    public void ConfigureMqttClientOptions(MqttClientOptionsBuilder mqttClientOptionsBuilder)
    {
        // any actions on client options need to happen before this
        var disconnectedConnectionStatusMessage = GetConnectionStatusMessage(ConnectionStatus.Disconnected);

        mqttClientOptionsBuilder.WithWillTopic(disconnectedConnectionStatusMessage.Topic);
        mqttClientOptionsBuilder.WithWillPayload(disconnectedConnectionStatusMessage.Payload.ToArray());
        mqttClientOptionsBuilder.WithWillRetain(disconnectedConnectionStatusMessage.Retain);
    }

    public async Task OnConnected(IManagedMqttClient managedMqttClient)
    {
        var connectedConnectionStatusMessage = GetConnectionStatusMessage(ConnectionStatus.Connected);
        await managedMqttClient.EnqueueAsync(connectedConnectionStatusMessage);
    }

    public Task OnDisconnected(IManagedMqttClient managedMqttClient)
    {
        // don't want to publish anything when disconnected
        return Task.CompletedTask;
    }

    /// <summary>
    /// The resolvers are called on every invocation; the MAC address and the service information
    /// are each resolved twice, once for the payload and once for the topic.
    /// </summary>
    private MqttApplicationMessage GetConnectionStatusMessage(ConnectionStatus connectionStatus)
    {
        // Stays empty if the version lookup throws, so the record is still sent with an empty
        // Version field.
        var version = string.Empty;
        try
        {
            version = AssemblyVersionInfoExtensions.GetVersionInfoOfExecutingAssembly().ProductVersion.ToString();
        }
        catch (Exception)
        {
            // that's no reason to hold up this process since this is a mqtt lastwill construct
            Log.Debug("InfrastructureMessaging Discovery: could not read File Version");
        }

        var clientConnectionStatus = new ClientConnectionStatus
        {
            MacAddress = _macAddressResolver.GetMacAddress(),
            Status = connectionStatus,
            ServiceName = _serviceInformationResolver.GetServiceInformation().ServiceName,
            Hostname = _hostnameResolver.Hostname,
            IPAddress = _macAddressResolver.GetIpAddress(),
            Version = version,
            LastUpdated = DateTime.UtcNow
        };

        // For example, MAC "aa" and service "svc" give the topic
        // "discovery/connectionstatus/aa/svc", the same shape the base discovery class builds.
        var connectionStatusMessage = new MqttApplicationMessage
        {
            Topic = $"discovery/connectionstatus/{_macAddressResolver.GetMacAddress()}/{_serviceInformationResolver.GetServiceInformation().ServiceName}",
            PayloadSegment = new ArraySegment<byte>(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(clientConnectionStatus, SystemTextOptions.Options))),
            Retain = true
        };

        return connectionStatusMessage;
    }
}
