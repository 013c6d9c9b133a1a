/*
 * For multi-stage results from version 3.0.0 or earlier, converts single scores into one-element
 * lists. The top-level Total and TotalString become Totals and TotalStrings. In each stage,
 * StageTotal and StageTotalString become StageTotals and StageTotalStrings. Every group total and
 * group total string becomes its own one-element list.
 */
using Newtonsoft.Json.Linq;

using NuGet.Versioning;

namespace Hephaistos.Common.ResultData.Migrations.ExerciseResults;

internal class MultiStageExerciseResultDataMigration : IHephaistosResultDataMigration
{
	public string ResultDataClassName => "Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfMultiStage.MultiStageExerciseResultData";


	public void MigrateJObject(JObject resultData, NuGetVersion version)
	{
		// Uses "<=", so 3.0.0 is included; that is also the version the reader assumes when
		// ProductVersion is missing.
		if (version.CompareTo(NuGetVersion.Parse("3.0.0")) <= 0)
		{
			MigrateMultipleScores(resultData);
		}
	}

	private void MigrateMultipleScores(JObject resultData)
	{
		// Only data that still has Total is converted, because Total is removed below; data
		// already converted is skipped.
		if (resultData.ContainsKey("Total"))
		{
			resultData["Totals"] = JToken.FromObject(new List<decimal> { resultData["Total"].Value<decimal>() });
			resultData["TotalStrings"] = JToken.FromObject(new List<string> { resultData["TotalString"].Value<string>() });
			resultData.Remove("Total");

			// ok now for each StageResult
			var stageResultsArray = resultData["StageResults"].Value<JArray>();
			for (int i = 0; i < stageResultsArray.Count; i++)
			{
				JObject stage = stageResultsArray[i].Value<JObject>();

				stage["StageTotals"] = JToken.FromObject(new List<decimal> { stage["StageTotal"].Value<decimal>() });
				stage["StageTotalStrings"] = JToken.FromObject(new List<string> { stage["StageTotalString"].Value<string>() });
				stage.Remove("StageTotal");
				stage.Remove("StageTotalString");

				// Example: GroupTotals [10.5, 9.8] becomes [[10.5], [9.8]].
				stage["GroupTotals"] = JToken.FromObject(stage["GroupTotals"].Value<JArray>().Select(group =>
																														new List<decimal> { group.Value<decimal>() }).ToList());

				stage["GroupTotalStrings"] =
					JToken.FromObject(stage["GroupTotalStrings"].Value<JArray>().Select(group => new List<string> { group.Value<string>() })
														   .ToList());

				// The converted stage is written back into the array slot, and the array is then
				// assigned back to StageResults.
				stageResultsArray[i] = JToken.FromObject(stage);
			}
			resultData["StageResults"] = stageResultsArray;
		}
	}
}
