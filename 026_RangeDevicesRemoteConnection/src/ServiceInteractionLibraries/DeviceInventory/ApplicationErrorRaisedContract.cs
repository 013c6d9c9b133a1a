/*
 * Event payload naming a device by its description, which LaneDeviceContainerClient uses to route
 * the raised error.
 */
using RangeDevices.Common.Models;

namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceInventory;

public class ApplicationErrorRaisedContract
{
    public string DeviceDescription { get; set; } = string.Empty;
    public DeviceError RaisedError { get; set; } = new DeviceError();
}
