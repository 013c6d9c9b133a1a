namespace Artemis.Common.Interfaces.Shot;

/// <summary>
/// Marks a presentation shot that has a position on a two-dimensional target.
/// </summary>
public interface IPresentationShot2D
{
}
