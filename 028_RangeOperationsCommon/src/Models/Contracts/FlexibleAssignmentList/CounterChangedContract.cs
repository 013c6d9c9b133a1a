/*
 * Carries a Finished count for one exercise assignment of one user assignment inside a flexible
 * assignment list.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    public class CounterChangedContract
    {
        public Guid FlexibleAssignmentListId { get; set; }
        public Guid UserAssignmentId { get; set; }
        public Guid ExerciseAssignmentId { get; set; }
        public int Finished { get; set; }
    }
}
