/*
 * Data carrier for a background setting: a list of base64 picture strings, a color string and a
 * URL, each empty rather than null by default.
 */
using System.Collections.Generic;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class BackgroundPicturePayload
{
    public List<string> BackgroundPictureBase64 { get; set; } = new List<string>();

    public string BackgroundPictureColor { get; set; } = string.Empty;

    public string BackgroundPictureUrl { get; set; } = string.Empty;
}
