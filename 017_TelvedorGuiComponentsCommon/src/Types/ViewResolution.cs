/*
 * Defaults to ResolutionIdentifier.FullHd built with the strings "1920" and "1080".
 */
using Telvedor.Services.Resolutions;

namespace Telvedor.GuiComponents.Common.Types
{
    public class ViewResolution
    {
        public Resolution Resolution { get; set; } = new Resolution(ResolutionIdentifier.FullHd, "1920","1080");
    }
}
