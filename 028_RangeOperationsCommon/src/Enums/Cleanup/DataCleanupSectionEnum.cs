/*
 * Names the data sections a cleanup can target; exercise history is the only one.
 */
namespace RangeOperations.Common.Enums.Cleanup;

public enum DataCleanupSectionEnum
{
	ExerciseHistory = 1,
}
