/*
 * Request to move one user item to another participation group within an assignment list.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class MoveUserToDifferentParticipationGroupRequest
    {
        public Guid AssignmentListId { get; set; }
        public Guid UserItemId { get; set; }
        public Guid NewUserParticipationGroupId { get; set; }
    }
}
