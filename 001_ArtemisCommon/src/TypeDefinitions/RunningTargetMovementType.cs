/*
 * Running target movement: sweep left, sweep right or stand still.
 */
namespace Artemis.Common.TypeDefinitions;

public enum RunningTargetMovementType
{
    LeftSweep = 0,
    RightSweep = 1,
    StandingStill = 2
}
