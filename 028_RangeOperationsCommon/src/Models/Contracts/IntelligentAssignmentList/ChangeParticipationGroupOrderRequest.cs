/*
 * Request to move a participation group up or down in an assignment list.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class ChangeParticipationGroupOrderRequest
    {
        public Guid AssignmentListId { get; set; }
        public Guid ParticipationGroupId { get; set; }
        /// <summary>
        /// The direction of the move; false means the other direction.
        /// </summary>
        public bool IncreaseOrder { get; set; }
    }
}
