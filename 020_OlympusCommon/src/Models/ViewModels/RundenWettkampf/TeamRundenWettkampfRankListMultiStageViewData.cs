/*
 * Home-versus-guest team comparison for a multi-stage event with the sub-event state. Both team
 * results are created as empty objects at construction, so neither starts out null.
 */
using Olympus.Common.Models.ViewModels.MultiStage;
using Olympus.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.RundenWettkampf;

public class TeamRundenWettkampfRankListMultiStageViewData : ListViewDataBase
{
    public TeamMultiStageViewData HomeTeamViewData { get; set; } = new TeamMultiStageViewData();

    public TeamMultiStageViewData GuestTeamViewData { get; set; } = new TeamMultiStageViewData();

    public SubEventState SubEventState { get; set; }
}
