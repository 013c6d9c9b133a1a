/*
 * Describes a rotation as an angle in degrees and a pixel offset, both held as strings.
 */
namespace Telvedor.Services.Resolutions
{
    public interface IRotation
    {
        string AngleInDegree { get; set; }

        string OffsetInPx { get; set; }
    }
}
