/*
 * Builds retained MQTT connection-status messages for a service. The topic is made from the
 * subclass's identifier and service name. The payload is a JSON-serialized ClientConnectionStatus
 * stamped with the current UTC time.
 */
using System;
using System.Text;
using System.Text.Json;
using MQTTnet;
using NorroZa.Common;

namespace NorroZa.Mqtt.Common.Decorators.ConnectionStatusDiscovery;

public abstract class MqttConnectionStatusDiscovery : IMqttConnectionStatusDiscovery
{
    /// <summary>
    /// Computed on each read, so both hooks run every time; an identifier "aa" and name "svc" give
    /// "discovery/connectionstatus/aa/svc".
    /// </summary>
    public string WillTopic => $"discovery/connectionstatus/{GetServiceIdentifier()}/{GetServiceName()}";

    /// <summary>
    /// Retain is set so the broker keeps the latest status on the topic for later subscribers.
    /// </summary>
    public MqttApplicationMessage GetConnectionStatusMessage(ConnectionStatus connectionStatus)
    {
        return new MqttApplicationMessage
        {
            Topic = WillTopic,
            PayloadSegment = new ArraySegment<byte>(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new ClientConnectionStatus
                {
                    MacAddress = GetServiceIdentifier(),
                    Status = connectionStatus,
                    LastUpdated = DateTime.UtcNow
                }, Framework.Json.SystemText.SystemTextOptions.Options))),
            Retain = true
        };
    }

    public abstract string GetServiceIdentifier();

    public abstract string GetServiceName();
}
