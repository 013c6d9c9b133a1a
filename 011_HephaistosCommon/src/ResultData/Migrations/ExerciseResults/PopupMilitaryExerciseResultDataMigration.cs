/*
 * For popup military results older than 3.2.0-alpha.786, converts single scores into one-element
 * lists. Total and TotalString become Totals and TotalStrings, and ScoreToPass becomes a list.
 * Each entry of TargetSpecificResultData gets the same Total to Totals conversion.
 */
using Newtonsoft.Json.Linq;

using NuGet.Versioning;

namespace Hephaistos.Common.ResultData.Migrations.ExerciseResults;

internal class PopupMilitaryExerciseResultDataMigration : IHephaistosResultDataMigration
{
	public string ResultDataClassName => "Artemis.ComponentLibrary.Common.Models.ExerciseResults.PopupMilitaryExercise.PopupMilitaryExerciseResultData";

	public void MigrateJObject(JObject resultData, NuGetVersion version)
	{
		if (version.CompareTo(NuGetVersion.Parse("3.2.0-alpha.786")) < 0)
		{
			MigrateMultipleScoresTargetSpecificResult(resultData);
		}
	}

	private void MigrateMultipleScoresTargetSpecificResult(JObject resultData)
	{
		// Total is removed below, so its presence marks data that has not been converted yet.
		if (resultData.ContainsKey("Total"))
		{
			resultData["Totals"] = JToken.FromObject(new List<decimal> { resultData["Total"].Value<decimal>() });
			resultData["TotalStrings"] = JToken.FromObject(new List<string> { resultData["TotalString"].Value<string>() });
			resultData.Remove("Total");
			if (resultData.ContainsKey("ScoreToPass"))
			{
				// Example: ScoreToPass 5 becomes [5].
				resultData["ScoreToPass"] = JToken.FromObject(new List<decimal> { resultData["ScoreToPass"].Value<decimal>() });
			}

			// A missing or empty TargetSpecificResultData is skipped, leaving the per-target loop
			// out.
			if (resultData.ContainsKey("TargetSpecificResultData") && resultData["TargetSpecificResultData"].HasValues)
			{
				foreach (var item in resultData["TargetSpecificResultData"].Children())
				{
					// The item itself is changed, so the changes land in resultData.
					var target = (JObject)item;
					// Each target must be a JObject with Total and TotalString; the cast fails
					// otherwise.
					target["Totals"] = JToken.FromObject(new List<decimal> { target["Total"].Value<decimal>() });
					target["TotalStrings"] = JToken.FromObject(new List<string> { target["TotalString"].Value<string>() });
					target.Remove("Total");
					target.Remove("TotalString");
				}
			}
		}
	}
}
