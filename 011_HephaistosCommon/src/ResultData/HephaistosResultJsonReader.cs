/*
 * Json.NET converter that reads any HephaistosResultData subtype from a JSON object. It loads the
 * object and reads ResultDataType. It runs version migrations on the raw JObject, then resolves
 * that type name, retrying without the assembly Version part if the first lookup fails. Finally it
 * creates an instance and populates it from the migrated JSON. Writing is refused (CanWrite is
 * false), so serialization falls back to Json.NET's default handling. Each converter instance owns
 * one migration manager, built when the converter is created.
 */
using Hephaistos.Common.Exceptions;
using Hephaistos.Common.ResultData.Migrations;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using NuGet.Versioning;

using Serilog;

namespace Hephaistos.Common.ResultData;

public class HephaistosResultJsonReader : JsonConverter
{
	/// <summary>
	///     Here we do the magic to make sure that any further connected property is also correctly converted
	/// </summary>
	/// <param name="reader"></param>
	/// <param name="objectType"></param>
	/// <param name="existingValue"></param>
	/// <param name="serializer"></param>
	/// <returns></returns>
	public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
	{
		object? result = null;

		if (reader.TokenType == JsonToken.StartObject)
		{
			JObject resultData;
			// A JTokenReader already holds the parsed object, so it is reused; Skip moves the
			// outer reader past the whole object, as JObject.Load would have.
			if (reader is JTokenReader tokenReader)
			{
				resultData = (JObject)tokenReader.CurrentToken;
				tokenReader.Skip();
			}
			else
			{
				resultData = JObject.Load(reader);
			}

			// ResultDataType must be present; it holds the assembly-qualified name written by the
			// HephaistosResultData constructor.
			string typeName = resultData["ResultDataType"].Value<string>();
			Type type = null;
			try
			{
				List<string> parts = typeName.Split(',').ToList();
				// Migrations match on parts[0], the full type name without the assembly details,
				// and they run before the type is resolved.
				MigrateResultJsonIfNeeded(parts[0], resultData);

				type = Type.GetType(typeName);
				if (type == null)
				{
					// possibly contains a version that is unavailable, we locate it here
					string assemblyVersion = parts.FirstOrDefault(x => x.Trim().StartsWith("Version"));
					parts.Remove(assemblyVersion);
					typeName = string.Empty;
					parts.ForEach(x => typeName += "," + x);
					type = Type.GetType(typeName.Trim(','));

					if (type != null)
					{
						Log.Information("ResultDataFactory: ResultDataType {typeName} only available in an older version." +
										"You should update the software... loading old version instead", typeName);
					}
				}
			}
			catch (Exception e)
			{
				Log.Error(e, "Error during GetType for result deserialization: " + typeName);
			}

			// Exceptions thrown during resolution are only logged, so an unresolved or unrelated
			// type surfaces here as HephaistosException.
			if (type == null || !typeof(HephaistosResultData).IsAssignableFrom(type))
			{
				throw new HephaistosException("ResultDataFactory: ResultDataType " + typeName + " was not found");
			}
			result = Activator.CreateInstance(type);
			// The instance is filled from the migrated JObject, not from the original reader.
			serializer.Populate(resultData.CreateReader(), result);
		}
		// Tokens other than StartObject, such as a JSON null, yield null.
		return result;
	}

	public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
	{
		throw new NotImplementedException();
	}


	public override bool CanConvert(Type objectType)
	{
		return typeof(HephaistosResultData).IsAssignableFrom(objectType);
	}

	public override bool CanWrite => false;
	public override bool CanRead => true;

	private readonly HephaistosResultDataMigrationManager _hephaistosResultDataMigrationManager = new();

	private void MigrateResultJsonIfNeeded(string typeName, JObject resultData)
	{
		// JSON without a parseable ProductVersion counts as 3.0.0, so the migrations whose
		// threshold test is "<= 3.0.0" still apply to it.
		NuGetVersion version = NuGetVersion.Parse("3.0.0");
		if (resultData.ContainsKey("ProductVersion") &&
			NuGetVersion.TryParse(resultData["ProductVersion"].Value<string>(), out NuGetVersion parsedVersion))
		{
			version = parsedVersion;
		}
		_hephaistosResultDataMigrationManager.CheckAndPerformNeededMigrations(typeName, resultData, version);
	}
}
