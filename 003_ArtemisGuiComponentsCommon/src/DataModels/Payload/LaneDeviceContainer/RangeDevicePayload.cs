/*
 * State of one range device: whether it is real and connected, its description, error kind and
 * text, and the maintenance functions it offers. The defaults describe a disconnected, non-real
 * device with no error and no functions.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.LaneDeviceContainer
{
    public class RangeDevicePayload
    {
        public bool IsRealDevice { get; set; } = false;

        public string Description { get; set; } = string.Empty;

        public bool IsConnected { get; set; } = false;

        public ErrorTypesFromDevice ErrorTypeFromDevice { get; set; } = ErrorTypesFromDevice.None;

        public string ErrorString { get; set; } = string.Empty;

        public List<MaintenanceFunctionPayload> MaintenanceFunctions { get; set; } = new List<MaintenanceFunctionPayload>();
    }
}
