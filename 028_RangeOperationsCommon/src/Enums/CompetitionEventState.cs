/*
 * States a competition event can be in, numbered from zero in declaration order.
 */
namespace RangeOperations.Common.Enums;

public enum CompetitionEventState
{
    Standby,
    Active,
    Finished,
    Archived
}
