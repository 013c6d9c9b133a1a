/*
 * A maintenance function offered by a device: device id, function id and caption text.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.LaneDeviceContainer
{
    public class MaintenanceFunctionPayload
    {
        public int DeviceId { get; set; }

        public int FunctionId { get; set; }

        public string Caption { get; set; } = string.Empty;
    }
}
