/*
 * For cloud parameter results older than the threshold version, moves CenterXInM, CenterYInM and
 * RadiusInM into a nested Result object. The original top-level fields are then removed.
 */
using Newtonsoft.Json.Linq;

using NuGet.Versioning;

namespace Hephaistos.Common.ResultData.Migrations.ParameterResults;

/// <summary>
/// Moves the older centre and radius fields into a Result object (CloudResult).
/// </summary>
internal class CloudParameterResultDataMigration : IHephaistosResultDataMigration
{
	public string ResultDataClassName => "Artemis.ComponentLibrary.Common.Models.ParameterResults.ParameterResultCloud";

	public void MigrateJObject(JObject resultData, NuGetVersion version)
	{
		// Only data strictly older than the threshold version is migrated.
		if (version.CompareTo(NuGetVersion.Parse("2025.3.0-alpha.615")) < 0)
		{
			MigrateParameterResult(resultData);
		}
	}

	private void MigrateParameterResult(JObject resultData)
	{
		// Already migrated data no longer has a top-level CenterXInM, so it is skipped.
		if (resultData.ContainsKey("CenterXInM"))
		{
			resultData["Result"] = JObject.FromObject(new
			{
				CenterXInM = resultData["CenterXInM"].Value<double>(),
				CenterYInM = resultData["CenterYInM"].Value<double>(),
				RadiusInM = resultData["RadiusInM"].Value<double>()
			});

			resultData.Remove("CenterXInM");
			resultData.Remove("CenterYInM");
			resultData.Remove("RadiusInM");
		}
	}
}
