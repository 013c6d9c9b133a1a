/*
 * Pairs an assignment id with its flexible list consumption type.
 */
using RangeOperations.Common.Enums;
using System;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    public class GetConsumptionTypeResponse
    {
        public Guid AssignmentId { get; set; }

        public FlexibleListConsumptionType ConsumptionType { get; set; }
    }
}
