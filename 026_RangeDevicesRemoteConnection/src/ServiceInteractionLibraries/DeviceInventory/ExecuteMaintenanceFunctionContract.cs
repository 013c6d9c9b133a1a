/*
 * Action payload asking the inventory service to run a maintenance function on the device at
 * DevicePath, in the "<group>/<description>" form that LaneDeviceContainerClient builds.
 */
using RangeDevices.Common.Functions;

namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceInventory;

public class ExecuteMaintenanceFunctionContract
{
    public string DevicePath { get; set; } = string.Empty;
    public MaintenanceFunctionParameters MaintenanceFunctionParameters { get; set; } =
        new MaintenanceFunctionParameters();
}
