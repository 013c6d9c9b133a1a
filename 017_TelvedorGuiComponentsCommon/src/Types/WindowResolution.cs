/*
 * Resolution stays null until assigned, unlike ViewResolution, which starts at FullHd.
 */
using Telvedor.Services.Resolutions;

namespace Telvedor.GuiComponents.Common.Types
{
    public class WindowResolution
    {
        public Resolution? Resolution { get; set; }
    }
}
