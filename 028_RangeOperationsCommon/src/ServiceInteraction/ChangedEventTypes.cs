/*
 * Names of changed-event types; each value equals its constant's name, spelling included, so
 * renaming a constant alone leaves its value unchanged.
 */
namespace RangeOperations.Common.ServiceInteraction;

public static class ChangedEventTypes
{
    public const string ResourceServerActiveExcerciseSet = "ResourceServerActiveExcerciseSet";
    public const string ResourceServerFavoriteExerciseSet = "ResourceServerFavoriteExerciseSet";
    public const string ActiveExercisesFromAssignmentList = "ActiveExercisesFromAssignmentList";
}
