/*
 * Response listing exercise results by id, with exercise name, creation time and number of
 * competition shots. The constructor creates an empty Items list, so a result with no entries is
 * an empty list.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    public class SuspendedExercisesResponse
    {
        public SuspendedExercisesResponse()
        {
            Items = new List<Item>();
        }

        public List<Item> Items { get; set; }
        public class Item
        {
            public Guid ExerciseResultId { get; set; }
            public string ExerciseName { get; set; }
            public DateTime CreatedDate { get; set; }
            public int NumberOfCompetitionShots { get; set; }
        }
    }
}
