/*
 * Returns one flexible assignment list with its users and, for each user, their exercises with
 * counts and finished numbers. Each constructor creates the child list it owns, so a new contract
 * and a new user item both start with empty lists.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    public class GetFlexibleAssignmentListContract
    {
        public GetFlexibleAssignmentListContract() =>
            UserItems = new List<GetFlexibleAssignmentListUserItemsContract>();

        public Guid AssignmentListId { get; set; }
        public string ListName { get; set; }
        public string Lanes { get; set; }
        public bool Applied { get; set; }
        /// <summary>
        /// Set separately from UserItems; nothing here ties it to UserItems.Count.
        /// </summary>
        public int TotalUserItemsCount { get; set; }
        public List<GetFlexibleAssignmentListUserItemsContract> UserItems { get; set; }
        

        public class GetFlexibleAssignmentListUserItemsContract
        {
            public GetFlexibleAssignmentListUserItemsContract() =>
                Exercises = new List<GetFlexibleAssignmentListExerciseItemsContract>();

            /// <summary>
            /// Each user carries its own AssignmentId and its own Exercises list.
            /// </summary>
            public string UserId { get; set; }
            /// <summary>
            /// May be null showing individual users
            /// </summary>
            public Guid? OrganizationId { get; set; }
            public string OrganizationName { get; set; }
            public string Name { get; set; }
            public string NationName { get; set; }
            public string FirstName { get; set; }
            public Guid AssignmentId { get; set; }
            public List<GetFlexibleAssignmentListExerciseItemsContract> Exercises { get; set; }
        }

        public class GetFlexibleAssignmentListExerciseItemsContract
        {
            /// <summary>
            /// Identifies the item itself, separate from ExerciseDefinitionId.
            /// </summary>
            public Guid ItemId { get; set; }
            /// <summary>
            /// Nullable, so an item can exist without a definition id.
            /// </summary>
            public Guid? ExerciseDefinitionId { get; set; }
            public string ExerciseName { get; set; }
            /// <summary>
            /// Nullable, while Finished always holds a value.
            /// </summary>
            public int? Count { get; set; }
            public int Finished { get; set; }
        }
    }
}
