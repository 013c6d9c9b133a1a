/*
 * Team rank list for a multi-stage event: the sub-event state plus one multi-stage result per
 * team.
 */
using System.Collections.Generic;
using Olympus.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.MultiStage
{
    public class TeamMultiStageRankListViewData : ListViewDataBase
    {
        public SubEventState SubEventState { get; set; }

        public List<TeamMultiStageViewData> TeamViewDatas { get; set; } = new List<TeamMultiStageViewData>();
    }
}
