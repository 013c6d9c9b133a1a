/*
 * Extends a single-stage athlete result with a predicted total and shoot-off shots, both kept as
 * display strings.
 */
using System.Collections.Generic;
using Olympus.Common.Models.ViewModels.SingleStage;

namespace Olympus.Common.Models.ViewModels.DuelMatchup
{
    public class AthleteDuelViewData : AthleteSingleStageViewData
    {
        public string PredictedTotal { get; set; } = string.Empty;

        public List<string> ShootOffShots { get; set; } = new List<string>();
    }
}
