/*
 * Event payload pairing a device description with its error; ExerciseDeviceMonitoringClient
 * forwards only the error.
 */
using RangeDevices.Common.Models;

namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceMonitoring;

public class ApplicationErrorRaisedContract
{
    public string DeviceDescription { get; set; } = string.Empty;
    public DeviceError RaisedError { get; set; } = new DeviceError();
}
