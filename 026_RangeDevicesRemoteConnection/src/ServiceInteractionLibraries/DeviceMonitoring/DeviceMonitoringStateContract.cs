/*
 * Monitoring state for a lane: the current device error with its active flag, and the disconnected
 * device's description, which defaults to empty.
 */
using RangeDevices.Common.Models;

namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceMonitoring;

public class DeviceMonitoringStateContract
{
    public DeviceError CurrentExerciseDeviceError { get; set; } = new DeviceError();
    public string CurrentExerciseDeviceDisconnected { get; set; } = string.Empty;
    public bool HasActiveDeviceError { get; set; }
}
