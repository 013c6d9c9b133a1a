/*
 * One stage of a multi-stage result: its full and short names, the stage total as text, and the
 * per-series totals.
 */
using System.Collections.Generic;

namespace Olympus.Common.Models.ViewModels.MultiStage
{
    public class StageViewData
    {
        public List<SeriesTotal> SeriesTotals { get; set; } = new List<SeriesTotal>();

        public string StageTotalString { get; set; } = string.Empty;

        public string StageName { get; set; } = string.Empty;

        public string StageShortName { get; set; } = string.Empty;
    }
}
