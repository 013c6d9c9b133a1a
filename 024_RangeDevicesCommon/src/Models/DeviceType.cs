namespace RangeDevices.Common.Models;

/// <summary>
/// Kind of external device that sent a GenericExternalSignalPayload. Carried as its numeric code.
/// </summary>
public enum DeviceType
{
}
