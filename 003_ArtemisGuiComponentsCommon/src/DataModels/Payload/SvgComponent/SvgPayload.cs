/*
 * Carries the current SVG markup for one device index.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.SvgComponent
{
    public class SvgPayload
    {
        public int DeviceIndex; 
        public string CurrentSvg { get; set; } = string.Empty;
    }
}
