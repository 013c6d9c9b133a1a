/*
 * Inventory for a lane: firing-point descriptions and, for each target path key, that target's
 * descriptions. FiringPointString is the path LaneDeviceContainerClient uses for firing-point
 * devices.
 */
using RangeDevices.RemoteConnection.Models;

namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceInventory;

public class DeviceInventoryStateContract
{
    public const string FiringPointString = "firingPoint";
    public List<RangeDeviceDescription> FiringPointDevices { get; set; } = new List<RangeDeviceDescription>();
    public Dictionary<string, List<RangeDeviceDescription>> TargetDevices { get; set; } = new Dictionary<string, List<RangeDeviceDescription>>();
}
