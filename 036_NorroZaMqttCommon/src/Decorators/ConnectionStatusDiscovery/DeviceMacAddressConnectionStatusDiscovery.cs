/*
 * Supplies the two hooks the base connection-status discovery needs: the identifier comes from the
 * MAC address resolver and the name from the service information resolver. The will topic and the
 * status payload are then built from these two values.
 */
using Telvedor.Common.Interfaces;

namespace NorroZa.Mqtt.Common.Decorators.ConnectionStatusDiscovery;

public class DeviceMacAddressConnectionStatusDiscovery : MqttConnectionStatusDiscovery
{
    private readonly IMacAddressResolver _macAddressResolver;
    private readonly IServiceInformationResolver _serviceInformationResolver;

    public DeviceMacAddressConnectionStatusDiscovery(IMacAddressResolver macAddressResolver, IServiceInformationResolver serviceInformationResolver)
    {
        _macAddressResolver = macAddressResolver;
        _serviceInformationResolver = serviceInformationResolver;
    }

    /// <summary>
    /// The value is used both as a topic segment and as the payload's MacAddress field.
    /// </summary>
    public override string GetServiceIdentifier()
    {
        return _macAddressResolver.GetMacAddress();
    }

    public override string GetServiceName()
    {
        return _serviceInformationResolver.GetServiceInformation().ServiceName;
    }
}
