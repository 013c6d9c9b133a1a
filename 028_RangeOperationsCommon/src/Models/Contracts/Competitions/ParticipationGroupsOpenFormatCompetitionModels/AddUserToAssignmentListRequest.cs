/*
 * Request that adds one user of an organization to an assignment list identified by id.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;

public class AddUserToAssignmentListRequest
{
    public Guid AssignmentListId { get; set; }
    public string UserId { get; set; }
    public Guid OrganizationId { get; set; }
}
