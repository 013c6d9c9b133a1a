/*
 * Distinguishes the competition, competition event and sub-event levels, numbered from zero in
 * declaration order.
 */
namespace RangeOperations.Common.Enums;

public enum CompetitionEventLevelType
{
    Competition,
    CompetitionEvent,
    SubEvent
}
