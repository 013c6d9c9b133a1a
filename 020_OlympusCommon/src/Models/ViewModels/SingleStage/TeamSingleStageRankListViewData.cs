/*
 * Team rank list for a single-stage event: the sub-event state plus one single-stage result per
 * team.
 */
using System.Collections.Generic;
using Olympus.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.SingleStage
{
    public class TeamSingleStageRankListViewData : ListViewDataBase
    {
        public SubEventState SubEventState { get; set; }

        public List<TeamSingleStageViewData> TeamViewDatas { get; set; } = new List<TeamSingleStageViewData>();
    }
}
