/*
 * Shot position as radius in metres and angle in radians.
 */
namespace Artemis.Common.Interfaces.Shot;

public interface IShot2DPolar
    : IShot2D, IShot
{
    double RadiusInM { get; }
    double PhiInRad { get; }
}
