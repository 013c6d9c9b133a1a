/*
 * Static entry points for result JSON. Reading goes through HephaistosResultJsonReader, so
 * migrations and type resolution apply. Writing uses Json.NET's default serialization, which
 * includes the ResultDataType name that reading needs later. A separate check reports whether a
 * JSON string names a type that can be resolved.
 */
using Hephaistos.Common.Exceptions;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Serilog;

namespace Hephaistos.Common.ResultData;

public static class ResultDataFactory
{
	public static HephaistosResultData? CreateResultDataFromString(string resultJson)
	{
		try
		{
			// Only JsonSerializationException is wrapped, with the full JSON in the message; a
			// HephaistosException thrown by the converter passes through unchanged.
			return JsonConvert.DeserializeObject<HephaistosResultData>(resultJson, new HephaistosResultJsonReader());
		}
		catch (JsonSerializationException jsonSerializationException)
		{
			throw new HephaistosException("ResultDataFactory: Exception during deserialization of " + resultJson + Environment.NewLine +
										  "Inner Exception:" + jsonSerializationException.Message + Environment.NewLine +
										  jsonSerializationException.StackTrace);
		}
	}

	public static string SerializeResultData(HephaistosResultData resultData)
	{
		try
		{
			// The stored ResultDataType and ProductVersion properties are written as well; reading
			// depends on them to choose the type and migrations.
			return JsonConvert.SerializeObject(resultData);
		}
		catch (JsonSerializationException jsonSerializationException)
		{
			throw new HephaistosException("ResultDataFactory: Exception during serialization of ResultData " + Environment.NewLine +
										  "Inner Exception:" + jsonSerializationException.Message + Environment.NewLine +
										  jsonSerializationException.StackTrace);
		}
	}
	public static bool IsResultDataTypeValid(string resultJson)
	{
		if (string.IsNullOrWhiteSpace(resultJson))
		{
			Log.Warning("ResultDataFactory: Provided result JSON is null or empty.");
			return false;
		}

		// Malformed JSON makes JObject.Parse throw instead of returning false.
		var resultDataType = Newtonsoft.Json.Linq.JObject.Parse(resultJson)["ResultDataType"]?.Value<string>();
		if (string.IsNullOrWhiteSpace(resultDataType))
		{
			Log.Warning("ResultDataFactory: ResultDataType property is missing or empty in result JSON.");
			return false;
		}

		// Try to resolve the type
		var type = Type.GetType(resultDataType, throwOnError: false);
		if (type == null)
		{
			Log.Warning("ResultDataFactory: Could not resolve type from ResultDataType: {TypeName}", resultDataType);
			return false;
		}

		return true;
	}
}
