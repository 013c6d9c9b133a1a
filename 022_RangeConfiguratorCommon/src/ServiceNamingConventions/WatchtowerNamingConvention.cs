/*
 * Server-service naming for the watchtower application, so its groups use the ServerService_
 * prefix.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class WatchtowerNamingConvention : ServerServiceNamingConvention
{
    public WatchtowerNamingConvention() : base(ServiceNames.WatchtowerApplicationService, Enums.Enums.ServiceType.ServerService)
    {
    }
}
