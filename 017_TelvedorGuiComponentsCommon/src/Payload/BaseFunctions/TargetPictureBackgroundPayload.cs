/*
 * Same color and URL fields as BackgroundPicturePayload, but holds a single base64 picture string
 * instead of a list.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class TargetPictureBackgroundPayload
{
    public string BackgroundPictureBase64 { get; set; } = string.Empty;

    public string BackgroundPictureColor { get; set; } = string.Empty;

    public string BackgroundPictureUrl { get; set; } = string.Empty;
}
