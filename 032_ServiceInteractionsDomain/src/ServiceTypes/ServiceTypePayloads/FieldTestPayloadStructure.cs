/*
 * A request carrying only a type, which JSON writes as the enum name.
 */
using System.Text.Json.Serialization;

namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
	public class FieldTestPayloadStructure
	{
		[JsonConverter(typeof(JsonStringEnumConverter))]
		public FieldTestRequestType RequestType { get; set; }
	}
}
