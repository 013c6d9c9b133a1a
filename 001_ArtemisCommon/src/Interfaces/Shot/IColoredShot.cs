/*
 * Contract exposing a shot's color as a name string.
 */
namespace Artemis.Common.Interfaces.Shot;

public interface IColoredShot
{
    string ColorName { get; }
}
