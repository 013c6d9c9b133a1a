/*
 * Per-shot hit or miss outcome; zero means not yet fired.
 */
namespace Artemis.Common.TypeDefinitions;

public enum HitMissStateEnum
{
    NotYetFired = 0,
    Hit = 1,
    Miss = 2,
    OverTime = 3,
    TargetMissed = 4
}
