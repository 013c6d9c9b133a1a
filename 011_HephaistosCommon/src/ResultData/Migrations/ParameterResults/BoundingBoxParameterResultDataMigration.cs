using Newtonsoft.Json.Linq;

using NuGet.Versioning;

namespace Hephaistos.Common.ResultData.Migrations.ParameterResults;

/// <summary>
/// Turns the older centre and size fields into a Result object with the box's limits (BoundingBoxResult).
/// </summary>
internal class BoundingBoxParameterResultDataMigration : IHephaistosResultDataMigration
{
	public string ResultDataClassName => "Artemis.ComponentLibrary.Common.Models.ParameterResults.ParameterResultBoundingBox";

	public void MigrateJObject(JObject resultData, NuGetVersion version)
	{
		// Only results whose ProductVersion sorts before 2025.3.0-alpha.615 are changed.
		if (version.CompareTo(NuGetVersion.Parse("2025.3.0-alpha.615")) < 0)
		{
			MigrateParameterResult(resultData);
		}
	}

	private void MigrateParameterResult(JObject resultData)
	{
		// Assumes all four size keys exist once CenterXInM does; a missing one throws.
		if (resultData.ContainsKey("CenterXInM"))
		{
			double centerX = resultData["CenterXInM"].Value<double>();
			double centerY = resultData["CenterYInM"].Value<double>();
			double width = resultData["WidthInM"].Value<double>();
			double height = resultData["HeightInM"].Value<double>();

			// Example: centre (0,0) with width 2 and height 4 gives Max (1,2) and Min (-1,-2).
			resultData["Result"] = JObject.FromObject(new
			{
				MaxXInM = centerX + width/2,
				MaxYInM = centerY + height/2,
				MinXInM = centerX - width/2,
				MinYInM = centerY - height/2,
			});

			resultData.Remove("CenterXInM");
			resultData.Remove("CenterYInM");
			resultData.Remove("WidthInM");
			resultData.Remove("HeightInM");
		}
	}
}
