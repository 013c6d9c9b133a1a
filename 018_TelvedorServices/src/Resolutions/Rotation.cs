/*
 * Rotation angle and pixel offset held as strings, both defaulting to "0".
 */
namespace Telvedor.Services.Resolutions
{
    public class Rotation : IRotation
    {
        public string AngleInDegree { get; set; } = "0";
        public string OffsetInPx { get; set; } = "0";
    }
}
