/*
 * Per-device picture settings keyed by Id, with a licence string. It holds a list of background
 * pictures and a color, a splash screen picture, specific logos, and a target picture setting that
 * defaults to a new instance.
 */
using System.Collections.Generic;

namespace Telvedor.GuiComponents.Common.Types.Styles;

public class LimaniDevice
{
    public string Id { get; set; } = string.Empty;

    public string Licence { get; set; } = string.Empty;

    public List<string> BackgroundPicture { get; set; } = new List<string>();

    public string BackgroundPictureColor { get; set; } = string.Empty;

    public string SplashscreenPicture { get; set; } = string.Empty;

    public List<string> SpecificLogos { get; set; } = new List<string>();

    public TargetPicture TargetPicture { get; set; } = new TargetPicture();
}
