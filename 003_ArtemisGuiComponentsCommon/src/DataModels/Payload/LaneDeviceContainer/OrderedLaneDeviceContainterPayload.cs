/*
 * Wraps a non-generic OrderedDictionary, which keeps insertion order and allows access by index or
 * by key.
 */
using System.Collections.Specialized;
using System.Text.Json.Serialization;

namespace Artemis.GuiComponents.Common.DataModels.Payload.LaneDeviceContainer
{
    public class OrderedLaneDeviceContainterPayload
    {
        public OrderedDictionary OrderedDictionary { get; set; } = new OrderedDictionary();
    }
}
