/*
 * Fire kinds with explicit values; Undefined is set apart at 99.
 */
namespace Artemis.Common.TypeDefinitions;

public enum FireKindEnum
{
    Sighters = 0,
    ShotByShot = 1,
    Deferred = 2,
    Undefined = 99
}
