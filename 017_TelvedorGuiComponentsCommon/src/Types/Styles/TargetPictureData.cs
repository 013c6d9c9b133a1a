/*
 * Holds base64 background pictures, a color and a URL, with an interval defaulting to 5000 ms.
 * Note the lower-case i in IntervalinMs when matching names to TargetPicture.IntervalInMs.
 */
using System.Collections.Generic;

namespace Telvedor.GuiComponents.Common.Types.Styles;

public class TargetPictureData
{
    public List<string> BackgroundPictureBase64 { get; set; } = new List<string>();

    public string BackgroundPictureColor { get; set; } = string.Empty;

    public string BackgroundPictureUrl { get; set; } = string.Empty;

    public int IntervalinMs { get; set; } = 5000;
}
