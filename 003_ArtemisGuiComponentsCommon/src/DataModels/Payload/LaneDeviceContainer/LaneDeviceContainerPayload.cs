/*
 * Range devices grouped by position key; the keys iterate in sorted string order, so "10" comes
 * before "2".
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.LaneDeviceContainer
{
    public class LaneDeviceContainerPayload
    {
        public SortedDictionary<string, List<RangeDevicePayload>> DevicesByPosition { get; set; } = new();
    }
}
