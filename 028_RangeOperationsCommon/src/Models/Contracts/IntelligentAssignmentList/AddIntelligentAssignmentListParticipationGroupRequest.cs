/*
 * Request that adds or describes one participation group of an intelligent assignment list, with
 * its user filters, exercise packages, single exercises and an entry fee. The constructor creates
 * all three lists empty. Its nested types repeat those of the request for adding exercises to
 * groups, except that this package exercise item has no Count.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class AddIntelligentAssignmentListParticipationGroupRequest
    {
        public AddIntelligentAssignmentListParticipationGroupRequest()
        {
            ExercisePackages = new List<PackageItem>();
            ExerciseIds = new List<UniqueExercise>();
            UserFilterIds = new List<Guid>();
        }
        /// <summary>
        /// Nullable, so a request can come without a group id; ParticipationGroupName is sent
        /// alongside it.
        /// </summary>
        public Guid? ParticipationGroupId { get; set; }
        public Guid IntelligentAssignmentId { get; set; }
        public string ParticipationGroupName { get; set; }
        /// <summary>
        /// Ids of user filters attached to the group; empty by default.
        /// </summary>
        public List<Guid> UserFilterIds { get; set; }
        public List<PackageItem> ExercisePackages { get; set; }
        public List<UniqueExercise> ExerciseIds { get; set; }
        /// <summary>
        /// A decimal, defaulting to 0 when not set.
        /// </summary>
        public decimal EntryFee { get; set; }

        public class PackageItem
        {
            public PackageItem()
            {
                RepurchasePrices = new List<PackageExerciseItem>();
                ExerciseDefinitionIds = new List<Guid>();
            }

            public Guid PackageId { get; set; }
            public List<Guid> ExerciseDefinitionIds { get; set; }
            public List<PackageExerciseItem> RepurchasePrices { get; set; }
        }

        /// <summary>
        /// Carries a price and an optional limit per exercise, but no count.
        /// </summary>
        public class PackageExerciseItem
        {
            public Guid ExerciseDefinitionId { get; set; }
            public decimal RepurchasePrice { get; set; }
            public int? RepurchaseLimit { get; set; }
        }

        public class UniqueExercise
        {
            public Guid DefinitionId { get; set; }
            /// <summary>
            /// An int, so only whole amounts fit, while the package price is a decimal.
            /// </summary>
            public int RepurchasePrice { get; set; }
            public int? RepurchaseLimit { get; set; }
            /// <summary>
            /// Plain int, so it is 0 when not set.
            /// </summary>
            public int Count { get; set; }
        }
    }
}
