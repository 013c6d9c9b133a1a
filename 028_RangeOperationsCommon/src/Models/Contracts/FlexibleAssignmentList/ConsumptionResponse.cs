/*
 * Reports whether the assignment identified by AssignmentId was consumed.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    public class ConsumptionResponse
    {
        public Guid AssignmentId { get; set; }
        public bool Consumed { get; set; }
    }
}
