/*
 * Extends the shared athlete result with a shot count, an optional last shot and one entry per
 * stage, each with its own series totals.
 */
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels;
using Olympus.Common.Models.ViewModels.Generic;

namespace Olympus.Common.Models.ViewModels.MultiStage
{
    public class AthleteMultiStageViewData : AthleteGenericViewData
    {
        public int NumberOfCompetitionShots { get; set; }

        public ShotViewData? LastShot { get; set; } = null;

        public List<StageViewData> StageDatas { get; set; } = new List<StageViewData>();
    }
}
