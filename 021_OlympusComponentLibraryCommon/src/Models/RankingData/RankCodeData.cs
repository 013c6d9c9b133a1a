/*
 * Holds a rank code with an optional ranker name and a sort code, and nests further entries
 * through SubRankCodes.
 */
namespace Olympus.ComponentLibrary.Common.Models.RankingData
{
	public class RankCodeData
	{
		public string RankCode { get; set; } = string.Empty;

		public string? RankerName { get; set; }

		public List<RankCodeData> SubRankCodes { get; set; } = [];

		public string SortCode { get; set; } = string.Empty;
	}
}
