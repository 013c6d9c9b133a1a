/*
 * Carries a file name and a base64 PNG image, and both may be null.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class PushScreenshotPayload
{
    public string? FileName { get; set; }

    public string? PngImageBase64 { get; set; }
}
