/*
 * Lane_ grouping like lane devices, though its service type is ServerService, not a device type.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class TvGatewayNamingConvention : LaneDeviceServiceNamingConvention
{
    public TvGatewayNamingConvention() : base(ServiceNames.TvGatewayService, Enums.Enums.ServiceType.ServerService)
    {
    }
}
