using NorroZa.Mqtt.Common.Interfaces;

namespace NorroZa.Mqtt.Common.Decorators;

/// <summary>
/// Decorator of the client to the ranges broker (TLS with a client certificate, or none).
/// </summary>
public interface IInfrastructureRangesNorroZaClientMqttDecorator : IMqttDecorator
{
}
