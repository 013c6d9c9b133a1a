/*
 * One lane device container entry: an index name, a display name, its range devices and an error
 * type. The strings default to empty and the device list to an empty list.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.LaneDeviceContainer
{
    public class LaneDeviceContainerElement
    {
        public string IndexName { get; set; } = string.Empty;

        public string DisplayName { get; set; } = string.Empty;

        public List<RangeDevicePayload> RangeDevices { get; set; } = new List<RangeDevicePayload>();

        public ErrorTypesFromDevice HasAnyError { get; set; }
    }
}
