/*
 * Carries a file name and image data encoded as a string. Both properties are set after
 * construction.
 */
using JetBrains.Annotations;

namespace NorroZa.Mqtt.Infrastructure.Models.Messages;

public class ScreenshotReceivedMessage
{
    [UsedImplicitly]
    public string FileName { get; set; }

    [UsedImplicitly]
    public string PngImageBase64 { get; set; }
}
