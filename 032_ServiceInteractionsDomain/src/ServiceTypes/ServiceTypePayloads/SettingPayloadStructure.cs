/*
 * A settings request or reply: a request type, serialized as the enum name, plus the settings
 * values.
 */
using System.Text.Json.Serialization;

namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
	internal class SettingPayloadStructure<TSettings>
	{
		[JsonConverter(typeof(JsonStringEnumConverter))]
		public SettingRequestTypeEnum RequestType { get; set; }
		public TSettings Properties { get; set; }
	}
}
