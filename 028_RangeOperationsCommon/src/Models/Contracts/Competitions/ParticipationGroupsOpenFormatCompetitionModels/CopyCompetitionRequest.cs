/*
 * Request to copy an open-format competition under a new name, with optional From and To dates.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;

public class CopyCompetitionRequest
{
    public Guid OpenFormatCompetitionId { get; set; }
    public string NewName { get; set; }
    public DateTime? From { get; set; }
    public DateTime? To { get; set; }
}
