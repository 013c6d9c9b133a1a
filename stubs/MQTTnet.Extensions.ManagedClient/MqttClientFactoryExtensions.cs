// Stands in for the CreateManagedMqttClient factory extension of the MQTTnet.Extensions.ManagedClient
// package (MQTTnet 4, there on MqttFactory, which MQTTnet 5 calls MqttClientFactory).
namespace MQTTnet.Extensions.ManagedClient;

public static class MqttClientFactoryExtensions
{
    public static IManagedMqttClient CreateManagedMqttClient(this MqttClientFactory factory)
    {
        ArgumentNullException.ThrowIfNull(factory);
        return new ManagedMqttClient(factory.CreateMqttClient());
    }
}
