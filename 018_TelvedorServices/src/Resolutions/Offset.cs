/*
 * Pixel offset pair stored as strings, both defaulting to "0".
 */
namespace Telvedor.Services.Resolutions
{
    public class Offset
    {
        public string XinPx { get; set; } = "0";
        public string YinPx { get; set; } = "0";
    }
}
