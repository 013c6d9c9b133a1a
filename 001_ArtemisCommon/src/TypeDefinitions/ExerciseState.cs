/*
 * Exercise states with fixed values; NoExercise and Initializing are negative, and all others
 * count up from zero to eight.
 */
namespace Artemis.Common.TypeDefinitions;

public enum ExerciseState
{
    NoExercise = -2,
    Initializing = -1,
    InSighting = 0,
    InCompetition = 1,
    WaitingForShootOff = 2,
    ReadyForNextPhase = 3,
    InShootOff = 4,
    IsFinished = 5,
    IsShowingShots = 6,
    NeedsShootOff = 7,
    Canceled = 8
}
