/*
 * Builds team results for single-stage events from series totals and a participant list. Each
 * participant wraps an optional athlete result and a flag, true by default, marking whether it
 * counts toward the team result.
 */
using System.Collections.Generic;
using Olympus.Common.Models.ViewModels.Generic;

namespace Olympus.Common.Models.ViewModels.SingleStage
{
    public class TeamParticipantSingleStageViewData
    {
        public AthleteSingleStageViewData? AthleteResult { get; set; }

        public bool IsPartOfTeamResult { get; set; } = true;
    }

    public class TeamSingleStageViewData : TeamGenericViewData
    {
        public List<SeriesTotal> SeriesTotals { get; set; } = new List<SeriesTotal>();

        public List<TeamParticipantSingleStageViewData> Participants { get; set; } = new List<TeamParticipantSingleStageViewData>();
    }
}
