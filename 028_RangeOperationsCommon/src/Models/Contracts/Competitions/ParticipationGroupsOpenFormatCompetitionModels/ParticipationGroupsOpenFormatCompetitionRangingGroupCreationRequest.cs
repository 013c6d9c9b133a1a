/*
 * Request to create a group in an open-format competition. It ties a name and an assignment list
 * to user filters, participation groups and an optional exercise definition.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;

public class ParticipationGroupsOpenFormatCompetitionRangingGroupCreationRequest
{
    public ParticipationGroupsOpenFormatCompetitionRangingGroupCreationRequest()
    {
        UserFilterIds = new List<Guid>();
        ParticipationGroupsIds = new List<Guid>();
    }
    public string Name { get; set; }
    public Guid AssignmentListId { get; set; }
    public List<Guid> UserFilterIds { get; set; }
    /// <summary>
    /// Nullable, so the request may name no exercise definition.
    /// </summary>
    public Guid? ExerciseDefinitionId { get; set; }
    public List<Guid> ParticipationGroupsIds { get; set; }
}
