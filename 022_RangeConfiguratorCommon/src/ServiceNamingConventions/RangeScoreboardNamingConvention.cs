/*
 * Index-based naming for the range scoreboard service, with groups prefixed RangeScoreBoard_ and
 * type RangeScoreboard.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class RangeScoreboardNamingConvention : IndexBasedDeviceServiceNamingConvention
{
    public RangeScoreboardNamingConvention() : base(ServiceNames.RangeScoreboardService, Enums.Enums.ServiceType.RangeScoreboard, GroupNames.RangeScoreBoardPrefix)
    {
    }
}
