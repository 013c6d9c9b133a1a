/*
 * Turns a JSON token into its concrete result data type, going through HephaistosResultJsonReader
 * so older data is migrated first.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Hephaistos.Common.ResultData;

public static class JObjectResultDataExtension
{
	public static HephaistosResultData? ConvertToResultData(this JToken jObject)
	{
		var serializer = new JsonSerializer();
		serializer.Converters.Add(new HephaistosResultJsonReader()); // needed to check for result migration
		return jObject.ToObject<HephaistosResultData>(serializer);
	}
}
