using NorroZa.Mqtt.Common.Interfaces;

namespace NorroZa.Mqtt.Common.Decorators;

/// <summary>
/// Decorator of the infrastructure client that announces this service on the discovery topic.
/// </summary>
public interface IServiceDiscoveryMqttDecorator : IMqttDecorator
{
}
