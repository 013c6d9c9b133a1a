/*
 * Type with no members besides an empty constructor.
 */
namespace RangeOperations.Common.Models.Contracts.ExerciseResultData;

public class ExerciseDataResultDescriptor
{
    public ExerciseDataResultDescriptor()
    {
    }
}
