namespace RangeDevices.Common.Models;

/// <summary>
/// Das GenericExternalSignalPayload wird als Message für die Übertragung von generischen Signalen von externen Geräten verwendet.
/// </summary>
public class GenericExternalSignalPayload
{

    public int Version { get; set; }

    /// <summary>
    /// Serielle Signatur (16 Hexwerte) wobei Vorsilbe abgeschnitten wird. 
    /// </summary>
    public string SerialNumber { get; set; }

    public DeviceType DeviceType { get; set; }

    /// <summary>
    /// Fills all fields at once. The parameterless constructor below is kept for serializers that
    /// build the object empty and then set its properties.
    /// </summary>
    public GenericExternalSignalPayload(int version, string serialNumber, DeviceType deviceType)
    {
        this.Version = version;
        SerialNumber = serialNumber;
        this.DeviceType = deviceType;
    }
    public GenericExternalSignalPayload() { }

}
