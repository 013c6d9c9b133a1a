/*
 * Extends the shared athlete result with a shot count, an optional last shot, and the series
 * totals of a single stage.
 */
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels;
using Olympus.Common.Models.ViewModels.Generic;

namespace Olympus.Common.Models.ViewModels.SingleStage
{
    public class AthleteSingleStageViewData : AthleteGenericViewData
    {
        public int NumberOfCompetitionShots { get; set; }

        public ShotViewData? LastShot { get; set; } = null;

        public List<SeriesTotal> SeriesTotals { get; set; } = new List<SeriesTotal>();
    }
}
