/*
 * Naming rules for server-side services whose group prefix is the service type's enum name plus an
 * underscore, such as ServerService_, with no distance features.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class ServerServiceNamingConvention: ServiceNamingConventionAbstract
{
    public ServerServiceNamingConvention(string serviceName, Enums.Enums.ServiceType serviceType) : 
        base(serviceName, serviceType, serviceType + "_", false, false, false, int.MaxValue)
    {
    }
}
