/*
 * Describes whether a flexible lanes assignment list is running, with per-user exercise progress
 * nested under it. The outer constructor creates an empty UserItems list, and each UserItem
 * creates an empty ExerciseItems list, so a fresh response can be filled without null checks.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.FlexibleAssignmentList
{
    /// <summary>
    /// Response for IsFlexibleAssignmentListRunning
    /// </summary>
    public class FlexibleLanesAssignmentListRunningInformation
    {
        public FlexibleLanesAssignmentListRunningInformation()
        {
            UserItems = new List<UserItem>();
        }

        public Guid Id { get; set; }
        public bool Running { get; set; }
        public string ListName { get; set; }
        public List<UserItem> UserItems { get; set; }

        public class UserItem
        {
            public UserItem()
            {
                ExerciseItems = new List<ExerciseItem>();
            }

            public Guid UserItemId { get; set; }
            public string UserId { get; set; }
            public Guid OrganizationId { get; set; }
            public List<ExerciseItem> ExerciseItems { get; set; }
        }
        /// <summary>
        /// Declared in the outer class, not inside UserItem; UserItem refers to it by its short
        /// name.
        /// </summary>
        public class ExerciseItem
        {
            public Guid ExerciseDefinitionId { get; set; }
            /// <summary>
            /// Nullable, so a count can be absent while Finished always holds a number, 0 by
            /// default.
            /// </summary>
            public int? Count { get; set; }
            public int Finished { get; set; }
            /// <summary>
            /// Null when no next assignment id is given.
            /// </summary>
            public Guid? NextAvailableAssignmentId { get; set; }
        }
    }
}
