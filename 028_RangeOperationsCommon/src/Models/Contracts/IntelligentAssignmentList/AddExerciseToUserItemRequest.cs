/*
 * Requests to add an exercise definition with a count to a user item, singly or as a batch.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class AddExerciseToUserItemRequest
    {
        public Guid UserItemId { get; set; }
        public Guid ExerciseDefinitionId { get; set; }
        public int Count { get; set; }
    }

    public class AddExerciseToUserItemRequestBatch
    {
        /// <summary>
        /// A public field rather than a property; it starts as an empty list, and the constructor
        /// assigns another empty list.
        /// </summary>
        public List<AddExerciseToUserItemRequest> UserItems = new List<AddExerciseToUserItemRequest>();

        public AddExerciseToUserItemRequestBatch()
        {
            UserItems = new List<AddExerciseToUserItemRequest>();
        }
    }
}
