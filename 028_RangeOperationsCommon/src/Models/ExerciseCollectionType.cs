/*
 * Sources an exercise collection can come from, with Empty as zero.
 */
namespace RangeOperations.Common.Models;

public enum ExerciseCollectionType
{
    Empty,
    Local,
    ResourceServerActiveSet,
    ResourceServerFavoriteSet,
    RangeOperationsAssignmentList
}
