namespace Artemis.Common.Interfaces.Shot;

/// <summary>
/// Common base of the two-dimensional shot views, Cartesian and polar.
/// </summary>
public interface IShot2D
{
}
