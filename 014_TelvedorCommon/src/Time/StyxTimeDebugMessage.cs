using System.Globalization;

namespace Telvedor.Common.Time;

/// <summary>
/// The debug time of a device: its MAC address and the UTC time the message was created.
/// </summary>
public class StyxTimeDebugMessage
{
    public string MacAddress { get; }

    public DateTime TimeStamp { get; }

    public StyxTimeDebugMessage(string macAddress)
    {
        MacAddress = macAddress;
        TimeStamp = DateTime.UtcNow;
    }

    /// <summary>
    /// "MAC;time" with the time in round-trip format.
    /// </summary>
    public string SerializeToCsv()
    {
        return $"{MacAddress};{TimeStamp.ToString("O", CultureInfo.InvariantCulture)}";
    }
}
