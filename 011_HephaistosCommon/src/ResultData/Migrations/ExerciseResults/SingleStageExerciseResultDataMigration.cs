/*
 * For single-stage results from version 3.0.0 or earlier, converts scores into one-element lists.
 * Total and TotalString become Totals and TotalStrings. Each entry of GroupTotals and
 * GroupTotalStrings is wrapped in its own list.
 */
using Newtonsoft.Json.Linq;

using NuGet.Versioning;

namespace Hephaistos.Common.ResultData.Migrations.ExerciseResults;

internal class SingleStageExerciseResultDataMigration : IHephaistosResultDataMigration
{
	public string ResultDataClassName => "Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage.SingleStageExerciseResultData";

	public void MigrateJObject(JObject resultData, NuGetVersion version)
	{
		if (version.CompareTo(NuGetVersion.Parse("3.0.0")) <= 0)
		{
			MigrateMultipleScores(resultData);
		}
	}

	private void MigrateMultipleScores(JObject resultData)
	{
		// Total is removed afterwards, so a second pass finds no Total and leaves the data alone.
		if (resultData.ContainsKey("Total"))
		{
			resultData["Totals"] = JToken.FromObject(new List<decimal> { resultData["Total"].Value<decimal>() });
			resultData["TotalStrings"] = JToken.FromObject(new List<string> { resultData["TotalString"].Value<string>() });
			// Example: GroupTotals [50.1, 49.7] becomes [[50.1], [49.7]].
			resultData["GroupTotals"] = JToken.FromObject(resultData["GroupTotals"].Value<JArray>().Select(group =>
																												new List<decimal> { group.Value<decimal>() }).ToList());

			resultData["GroupTotalStrings"] =
				JToken.FromObject(resultData["GroupTotalStrings"].Value<JArray>().Select(group => new List<string> { group.Value<string>() })
														 .ToList());
			resultData.Remove("Total");
		}
	}
}
