/*
 * Request identifying a flexible assignment list, a user and an organization.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    public class GetSuspendedExercisesRequest
    {
        public Guid FlexibleAssignmentListId { get; set; }
        public string UserId { get; set; }
        public Guid OrganizationId { get; set; }
    }
}
