/*
 * Request to delete a member's not-started exercises in an assignment list, with an optional
 * exercise definition.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList.ExternalIntegration;

public class DeleteNotStartedExercisesRequest
{
    public string MemberId { get; set; }
    public Guid OrganizationId { get; set; }
    public Guid AssignmentListId { get; set; }
    public Guid? ExerciseDefinitionId { get; set; }
}
