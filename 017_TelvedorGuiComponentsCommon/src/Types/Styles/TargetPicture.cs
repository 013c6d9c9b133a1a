/*
 * Target picture settings: a list of background pictures, a color, and an interval that defaults
 * to 5000 ms.
 */
using System.Collections.Generic;

namespace Telvedor.GuiComponents.Common.Types.Styles;

public class TargetPicture
{
    public List<string> BackgroundPicture { get; set; } = new List<string>();

    public string BackgroundPictureColor { get; set; } = string.Empty;

    public int IntervalInMs { get; set; } = 5000;
}
