/*
 * Target contract adding a family name as text.
 */
namespace Artemis.Common.Interfaces.Target;

public interface ITargetWithFamily
    : ITarget
{
    string Family { get; }
}
