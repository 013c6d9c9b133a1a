/*
 * Individual rank list for a multi-stage event: the sub-event state plus one multi-stage result
 * per athlete.
 */
using System.Collections.Generic;
using Olympus.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.MultiStage
{
    public class IndividualMultiStageRankListViewData : ListViewDataBase
    {
        public SubEventState SubEventState { get; set; }

        public List<AthleteMultiStageViewData> AthleteViewDatas { get; set; } = new List<AthleteMultiStageViewData>();
    }
}
