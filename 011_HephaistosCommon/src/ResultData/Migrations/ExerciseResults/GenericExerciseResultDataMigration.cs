/*
 * Migration matched by namespace prefix, so it covers any exercise result class. For data older
 * than 3.2.0-alpha.786, it sets FaceSelector to LiveCompetitionResultsView and clears
 * FaceSpecificData.
 */
using Newtonsoft.Json.Linq;

using NuGet.Versioning;

namespace Hephaistos.Common.ResultData.Migrations.ExerciseResults;

internal class GenericExerciseResultDataMigration : IHephaistosResultDataMigration
{
	/// <summary>
	/// The trailing dot makes this a namespace prefix; the manager matches it with StartsWith.
	/// </summary>
	public string ResultDataClassName => "Artemis.ComponentLibrary.Common.Models.ExerciseResults.";

	public void MigrateJObject(JObject resultData, NuGetVersion version)
	{
		if (version.CompareTo(NuGetVersion.Parse("3.2.0-alpha.786")) < 0)
		{
			MigrateFaceData(resultData);
		}
	}

	private void MigrateFaceData(JObject resultData)
	{
		if (!resultData.ContainsKey("FaceSelector"))
		{
			// Data with no FaceSelector is left unchanged.
			return;
		}

		if (resultData["FaceSelector"].Value<string>() == "LiveCompetitionResultsView")
		{
			// When FaceSelector already has this value, the existing FaceSpecificData is kept.
			return;
		}

		resultData["FaceSelector"] = JToken.FromObject("LiveCompetitionResultsView");
		resultData["FaceSpecificData"] = JToken.FromObject(string.Empty);
	}
}
