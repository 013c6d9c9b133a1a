/*
 * Adds result fields to the athlete view data: an overall Total, rank code data, per-stage totals,
 * and series totals as nested lists.
 */
using Olympus.Common.Models.ViewModels.MultiStage;
using Olympus.ComponentLibrary.Common.Models.RankingData;

namespace Olympus.ComponentLibrary.Common.Models.SubEventResults.MultiStageResult
{
	public class AthleteMultiStageResultData
		: AthleteMultiStageViewData
	{
		public decimal Total { get; set; }
		/// <summary>
		/// Starts as an empty RankCodeData instead of null.
		/// </summary>
		public RankCodeData RankCodeData { get; set; } = new();
		public List<decimal> StageTotals { get; set; } = [];
		public List<List<decimal>> SeriesTotalValues { get; set; } = [];
	}
}
