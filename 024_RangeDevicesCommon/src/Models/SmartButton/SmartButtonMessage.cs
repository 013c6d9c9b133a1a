using System;

namespace RangeDevices.Common.Models.SmartButton;

/// <summary>
/// Die Smart-Button-Message wird als Message für die Übertragung von Smart-Button Signalen mittels ArtemisBus verwendet.
/// </summary>
public class SmartButtonMessage
{
    public int Version { get; set; }

    /// <summary>
    /// Serielle Signatur (16 Hexwerte) wobei Vorsilbe abgeschnitten wird. 
    /// </summary>
    public string SerialNumber { get; set; }

    /// <summary>
    /// Sent as plain ints rather than enums, so the receiving side has to interpret the values.
    /// </summary>
    public int DeviceType { get; set; }
    public int CommandType { get; set; }

    public SerializedCommand SerializedCommand { get; set; }
}
