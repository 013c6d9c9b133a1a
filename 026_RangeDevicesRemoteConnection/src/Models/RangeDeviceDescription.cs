/*
 * One device's reported state in the inventory: its description, which also serves as its key and
 * path segment, plus its connection state, maintenance functions and current errors.
 */
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Models;

namespace RangeDevices.RemoteConnection.Models;

public class RangeDeviceDescription
{
    public string Description { get; set; } = string.Empty;
    public ConnectionState CurrentConnectionState { get; set; }
    public List<MaintenanceFunctionDescriptor> AvailableMaintenanceFunctions { get; set; }
        = new List<MaintenanceFunctionDescriptor>();
    public List<DeviceError> CurrentErrors { get; set; } = new List<DeviceError>();
}
