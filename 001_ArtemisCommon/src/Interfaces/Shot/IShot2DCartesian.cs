/*
 * Shot position as X and Y coordinates in metres.
 */
namespace Artemis.Common.Interfaces.Shot;

public interface IShot2DCartesian
    : IShot2D, IShot
{
    double XCoordinateInM { get; }
    double YCoordinateInM { get; }
}
