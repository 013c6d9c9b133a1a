namespace RangeDevices.Common.Models.SmartButton;

/// <summary>
/// Das SerializedCommand ist eine Klasse, die dazu dient, generische gesendete Smart-Button Signale an interessierte Live-Clients zu senden   
/// </summary>
public class SerializedCommand
{
    /// <summary>
    /// How long the button was held down, in milliseconds.
    /// </summary>
    public int PressedDurationMs { get; set; }
}
