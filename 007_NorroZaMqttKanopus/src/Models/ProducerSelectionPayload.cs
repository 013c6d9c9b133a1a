/*
 * Describes which producer is selected. The converter writes CurrentProducer by name, so
 * BravorioRank appears as "BravorioRank" rather than 1.
 */
using System.Text.Json.Serialization;

namespace NorroZa.Mqtt.Kanopus.Models
{
    public class ProducerSelectionPayload
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public SelectedProducerEnum CurrentProducer { get; set; }
        public string AdditionalSpecifier { get; set; } = string.Empty;

    }
}
