/*
 * Request that adds exercises to participation groups of an intelligent assignment list, given as
 * exercise packages and as single exercises. The constructor creates all three lists empty, so a
 * request can name groups without exercises, or exercises without groups.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class AddExercisesToParticipationGroupsRequest
    {
        public AddExercisesToParticipationGroupsRequest()
        {
            ExercisePackages = new List<PackageItem>();
            ExerciseIds = new List<UniqueExercise>();
            Groups = new List<GroupCommandModel>();
        }

        public Guid IntelligentAssignmentId { get; set; }
        public List<GroupCommandModel> Groups { get; set; }
        public List<PackageItem> ExercisePackages { get; set; }
        /// <summary>
        /// Despite the name, it holds UniqueExercise objects, each with a definition id, price,
        /// limit and count, not bare ids.
        /// </summary>
        public List<UniqueExercise> ExerciseIds { get; set; }

        public class PackageItem
        {
            public PackageItem()
            {
                // Both package lists start empty, so a package can be sent with no repurchase
                // entries.
                RepurchasePrices = new List<PackageExerciseItem>();
                ExerciseDefinitionIds = new List<Guid>();
            }

            public Guid PackageId { get; set; }
            public List<Guid> ExerciseDefinitionIds { get; set; }
            /// <summary>
            /// One entry per exercise in the package that carries repurchase settings.
            /// </summary>
            public List<PackageExerciseItem> RepurchasePrices { get; set; }
        }

        public class PackageExerciseItem
        {
            public Guid ExerciseDefinitionId { get; set; }
            /// <summary>
            /// A decimal, so fractional amounts such as 2.5 travel unchanged.
            /// </summary>
            public decimal RepurchasePrice { get; set; }
            public int? RepurchaseLimit { get; set; }
            /// <summary>
            /// Nullable here, while UniqueExercise.Count is a plain int defaulting to 0.
            /// </summary>
            public int? Count { get; set; }
        }

        public class UniqueExercise
        {
            public Guid DefinitionId { get; set; }
            /// <summary>
            /// An int here, so only whole amounts fit, unlike the decimal price in
            /// PackageExerciseItem.
            /// </summary>
            public int RepurchasePrice { get; set; }
            public int? RepurchaseLimit { get; set; }
            public int Count { get; set; }
        }

        public class GroupCommandModel
        {
            /// <summary>
            /// Wraps only the group id.
            /// </summary>
            public Guid GroupId { get; set; }
        }
    }
}
