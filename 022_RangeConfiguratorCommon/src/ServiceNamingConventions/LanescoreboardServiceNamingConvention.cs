/*
 * Naming rules for the lane scoreboard service: type LaneScoreboard, Lane_ groups, no distance
 * use.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class LaneScoreboardServiceNamingConvention : LaneDeviceServiceNamingConvention
{
    public LaneScoreboardServiceNamingConvention() : base(ServiceNames.LaneScoreboardService, Enums.Enums.ServiceType.LaneScoreboard)
    {
    }
}
