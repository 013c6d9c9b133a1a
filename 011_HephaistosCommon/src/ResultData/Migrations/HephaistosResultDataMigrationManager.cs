/*
 * Chooses and runs the migrations for one result class name. Generic migrations match by name
 * prefix; specific migrations match by exact name. For each kind, only the first match in
 * registration order runs. The generic one runs first, so the specific one sees its output. Both
 * change the JObject in place, and the reader then populates from it.
 */
using Hephaistos.Common.ResultData.Migrations.ExerciseResults;
using Hephaistos.Common.ResultData.Migrations.ParameterResults;

using Newtonsoft.Json.Linq;

using NuGet.Versioning;

namespace Hephaistos.Common.ResultData.Migrations;

internal class HephaistosResultDataMigrationManager
{
	/// <summary>
	/// Specific migrations, each matched against the exact full class name.
	/// </summary>
	private List<IHephaistosResultDataMigration> _specificResultDataMigrations = new();
	/// <summary>
	/// Generic migrations, each matched by the start of the class name.
	/// </summary>
	private List<IHephaistosResultDataMigration> _genericResultDataMigrations = new();
	public HephaistosResultDataMigrationManager()
	{
		_specificResultDataMigrations.Add(new PopupMilitaryExerciseResultDataMigration());
		_specificResultDataMigrations.Add(new SingleStageExerciseResultDataMigration());
		_specificResultDataMigrations.Add(new MultiStageExerciseResultDataMigration());
		_specificResultDataMigrations.Add(new BoundingBoxParameterResultDataMigration());
		_specificResultDataMigrations.Add(new CloudParameterResultDataMigration());
		_specificResultDataMigrations.Add(new MpiParameterResultDataMigration());
		_genericResultDataMigrations.Add(new GenericExerciseResultDataMigration());
	}

	public void CheckAndPerformNeededMigrations(string resultDataClassName, JObject resultData, NuGetVersion version)
	{
		// FirstOrDefault means that if several prefixes match, only the earliest registered
		// generic migration applies.
		IHephaistosResultDataMigration? genericMigration = _genericResultDataMigrations.FirstOrDefault(converter => resultDataClassName.StartsWith(converter.ResultDataClassName));
		if (genericMigration != null)
		{
			genericMigration.MigrateJObject(resultData, version);
		}

		// Exact equality, so a class with no registered entry gets no specific migration.
		IHephaistosResultDataMigration? specificMigration = _specificResultDataMigrations.FirstOrDefault(converter => converter.ResultDataClassName == resultDataClassName);
		if (specificMigration != null)
		{
			specificMigration.MigrateJObject(resultData, version);
		}
	}
}
