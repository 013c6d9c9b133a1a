/*
 * Batch request that adds exercises to one assignment list: each Item names a member and an
 * organization, and lists exercise definitions, each with its own assignment ids.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList.ExternalIntegration
{
    public class AddExercisesToAssignmentListBatchRequest
    {
        public AddExercisesToAssignmentListBatchRequest()
        {
            // Only this outer list is created here, so Items is never null on a new request.
            Items = new List<Item>();
        }

        public Guid AssignmentListId { get; set; }
        public List<Item> Items { get; set; }

        public class Item
        {
            public string MemberId { get; set; }
            public Guid OrganizationId { get; set; }
            /// <summary>
            /// Not initialized, so it stays null until a caller assigns a list.
            /// </summary>
            public List<ExerciseItem> ExercisesToAdd { get; set; }

            public class ExerciseItem
            {
                public Guid ExerciseDefinitionId { get; set; }
                /// <summary>
                /// Also left null on a new ExerciseItem.
                /// </summary>
                public List<Guid> AssignmentIds { get; set; }
            }
        }
    }
}
