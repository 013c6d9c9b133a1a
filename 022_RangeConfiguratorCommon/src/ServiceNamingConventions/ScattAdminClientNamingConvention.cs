/*
 * Server-service naming for the Scatt admin client; its group prefix is the ServerService type
 * name plus an underscore.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class ScattAdminClientNamingConvention : ServerServiceNamingConvention
{
    public ScattAdminClientNamingConvention() : base(ServiceNames.ScattAdminClientService, Enums.Enums.ServiceType.ServerService)
    {
    }
}
