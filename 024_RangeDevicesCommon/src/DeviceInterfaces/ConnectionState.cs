namespace RangeDevices.Common.DeviceInterfaces;

public enum ConnectionState
{
    Connected,
    Disconnected
}

/// <summary>
/// Argument of IRangeDevice.ConnectionStatusChanged: the state the device has changed to.
/// </summary>
public enum ConnectionChange
{
    Connected,
    Disconnected
}
