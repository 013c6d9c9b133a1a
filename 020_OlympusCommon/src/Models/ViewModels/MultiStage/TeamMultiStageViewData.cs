/*
 * Builds team results for multi-stage events from per-stage data and a participant list. Each
 * participant wraps an optional athlete result and a flag, true by default, marking whether it
 * counts toward the team result.
 */
using System.Collections.Generic;
using Olympus.Common.Models.ViewModels.Generic;

namespace Olympus.Common.Models.ViewModels.MultiStage
{
    public class TeamParticipantMultiStageViewData
    {
        public AthleteMultiStageViewData? AthleteResult { get; set; }

        public bool IsPartOfTeamResult { get; set; } = true;
    }

    public class TeamMultiStageViewData : TeamGenericViewData
    {
        public List<StageViewData> StageDatas { get; set; } = new List<StageViewData>();

        public List<TeamParticipantMultiStageViewData> Participants { get; set; } = new List<TeamParticipantMultiStageViewData>();
    }
}
