/*
 * Requests one maintenance function, given by device id and function id.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.LaneDeviceContainer
{
    public class ExecuteMaintenanceFunctionPayload
    {
        public int DeviceId { get; set; }

        public int FunctionId { get; set; }
    }
}
