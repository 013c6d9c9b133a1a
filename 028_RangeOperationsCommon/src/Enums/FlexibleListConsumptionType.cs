/*
 * Ways a flexible assignment list can be consumed, with None as the zero default.
 */
namespace RangeOperations.Common.Enums;

public enum FlexibleListConsumptionType
{
    None,
    AnyShot,
    CompetitionShot,
    StartExercise
}
