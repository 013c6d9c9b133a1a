/*
 * Contract for one competition event; its data is a string, and its level and state are nullable,
 * so either may be absent.
 */
using System;
using RangeOperations.Common.Enums;

namespace RangeOperations.Common.Models.Contracts.CompetitionEvents;

public class CompetitionEventContract
{
    public Guid EventId { get; set; }
    public string EventData { get; set; }
    public CompetitionEventLevelType? EventType { get; set; }
    public CompetitionEventState? EventState { get; set; }
}
