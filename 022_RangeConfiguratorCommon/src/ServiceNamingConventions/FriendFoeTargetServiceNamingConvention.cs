/*
 * Naming rules for the friend-foe target service: a TargetHider with Lane_ groups, distance and
 * distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class FriendFoeTargetServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
{
    public FriendFoeTargetServiceNamingConvention() : base(ServiceNames.FriendFoeTargetService, Enums.Enums.ServiceType.TargetHider)
    {
    }
}
