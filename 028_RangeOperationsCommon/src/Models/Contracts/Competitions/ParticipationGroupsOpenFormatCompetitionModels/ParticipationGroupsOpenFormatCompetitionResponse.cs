/*
 * Response for an open-format competition, with its id, the id of its base competition data and
 * its intelligent assignment lists; the list starts empty.
 */
using System;
using System.Collections.Generic;
using RangeOperations.Common.Models.Contracts.IntelligentAssignmentList;

namespace RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;

public class ParticipationGroupsOpenFormatCompetitionResponse
{
    public ParticipationGroupsOpenFormatCompetitionResponse()
    {
        AssignmentLists = new List<GetIntelligentAssignmentListContract>();
    }
    public Guid Id { get; set; }
    public Guid BaseCompetitionDataId { get; set; }
    public List<GetIntelligentAssignmentListContract> AssignmentLists { get; set; }
}
