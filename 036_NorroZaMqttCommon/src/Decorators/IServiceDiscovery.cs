/*
 * Defines a contract that exposes a service identifier as a string.
 */
namespace NorroZa.Mqtt.Common.Decorators;

public interface IServiceDiscovery
{
    string GetServiceId();
}
