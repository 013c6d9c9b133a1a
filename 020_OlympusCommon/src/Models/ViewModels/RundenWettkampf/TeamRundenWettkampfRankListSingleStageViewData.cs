/*
 * Home-versus-guest team comparison for a single-stage event with the sub-event state. Both team
 * results are created as empty objects at construction, so neither starts out null.
 */
using Olympus.Common.Models.ViewModels.SingleStage;
using Olympus.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.RundenWettkampf;

public class TeamRundenWettkampfRankListSingleStageViewData : ListViewDataBase
{
    public TeamSingleStageViewData HomeTeamViewData { get; set; } = new TeamSingleStageViewData();

    public TeamSingleStageViewData GuestTeamViewData { get; set; } = new TeamSingleStageViewData();

    public SubEventState SubEventState { get; set; }
}
