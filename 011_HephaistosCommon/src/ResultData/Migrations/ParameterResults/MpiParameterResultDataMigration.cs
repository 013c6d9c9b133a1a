/*
 * For MPI parameter results older than the threshold version, moves XInM and YInM into a nested
 * Result object. The original top-level fields are then removed.
 */
using Newtonsoft.Json.Linq;

using NuGet.Versioning;

namespace Hephaistos.Common.ResultData.Migrations.ParameterResults;

/// <summary>
/// Moves the older XInM and YInM fields into a Result object (MpiResult).
/// </summary>
internal class MpiParameterResultDataMigration : IHephaistosResultDataMigration
{
	public string ResultDataClassName => "Artemis.ComponentLibrary.Common.Models.ParameterResults.ParameterResultMPI";

	public void MigrateJObject(JObject resultData, NuGetVersion version)
	{
		if (version.CompareTo(NuGetVersion.Parse("2025.3.0-alpha.615")) < 0)
		{
			MigrateParameterResult(resultData);
		}
	}

	private void MigrateParameterResult(JObject resultData)
	{
		// XInM is removed after migration, so its absence marks data that is already converted.
		if (resultData.ContainsKey("XInM"))
		{
			resultData["Result"] = JObject.FromObject(new
			{
				XInM = resultData["XInM"].Value<double>(),
				YInM = resultData["YInM"].Value<double>()
			});

			resultData.Remove("XInM");
			resultData.Remove("YInM");
		}
	}
}
