/*
 * Individual rank list for a single-stage event: the sub-event state plus one single-stage result
 * per athlete.
 */
using System.Collections.Generic;
using Olympus.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.SingleStage
{
    public class IndividualSingleStageRankListViewData : ListViewDataBase
    {
        public SubEventState SubEventState { get; set; }

        public List<AthleteSingleStageViewData> AthleteViewDatas { get; set; } = new List<AthleteSingleStageViewData>();
    }
}
