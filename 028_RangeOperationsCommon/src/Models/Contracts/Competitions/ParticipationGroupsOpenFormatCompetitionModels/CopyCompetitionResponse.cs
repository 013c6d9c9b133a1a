/*
 * Returns the id of the competition that a copy created.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;

public class CopyCompetitionResponse
{
    public Guid NewOpenFormatCompetitionId { get; set; }
}
