/*
 * Returns an intelligent assignment list as participation groups, each with user filters, exercise
 * packages, single exercises, an entry fee and users with their exercise progress. Each
 * constructor creates the lists it owns, so a new contract or group starts with empty lists.
 * ParticipationGroupItem also exposes computed properties that build display text from these lists
 * each time they are read: the group name with its user count, the filter names, repurchase price
 * lines and exercise names. These getters read the lists directly, so the lists must not be set to
 * null on an item whose getters are used.
 */
using ResourceServer.Common.Models.Resources.UserFilters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class GetIntelligentAssignmentListContract
    {
        /// <summary>
        /// Only ParticipationGroupItems is created here; each group creates its own child lists.
        /// </summary>
        public GetIntelligentAssignmentListContract() =>
            ParticipationGroupItems = new List<ParticipationGroupItem>();

        public Guid AssignmentListId { get; set; }
        public string ListName { get; set; }
        public string Lanes { get; set; }
        public bool Applied { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public List<ParticipationGroupItem> ParticipationGroupItems { get; set; }

        public class ParticipationGroupItem
        {
            /// <summary>
            /// All four lists start empty, so each computed property below returns an empty result,
            /// or "Name (0)", for a new group.
            /// </summary>
            public ParticipationGroupItem()
            {
                UserItems = new List<GetIntelligentAssignmentListUserItemsContract>();
                PackageItems = new List<PackageItem>();
                Exercises = new List<ExerciseItem>();
                UserFilterItems = new List<GetIntelligentAssignmentListUserFilterItem>();
            }

            /// <summary>
            /// This the DB-Id
            /// </summary>
            public Guid ParticipationGroupId { get; set; }

            /// <summary>
            /// Order is carried as a plain int; nothing here sorts groups by it.
            /// </summary>
            public int Order { get; set; }
            public string ParticipationGroupName { get; set; }
            /// <summary>
            /// Appends the number of user items in parentheses; for example, a group named Juniors
            /// with three user items gives "Juniors (3)". It has no setter and is recomputed on
            /// each read.
            /// </summary>
            public string ParticipationGroupNameWithUsersCount => $"{ParticipationGroupName} ({UserItems.Count})";
            public List<GetIntelligentAssignmentListUserFilterItem> UserFilterItems { get; set; }
            /// <summary>
            /// Builds a new list with one entry per user filter, in the same order.
            /// </summary>
            public List<string> UserFilterNames
            {
                get
                {
                    var userFilterNames = new List<string>();
                    foreach (var userFilterItem in UserFilterItems)
                    {
                        // A null filter name becomes an empty string, so three filters with one
                        // unnamed give three entries, one of them "". The list length always
                        // equals UserFilterItems.Count.
                        userFilterNames.Add($"{userFilterItem.UserFilterName ?? ""}");
                    }
                    return userFilterNames;
                }
            }
            public List<PackageItem> PackageItems { get; set; }
            public List<ExerciseItem> Exercises { get; set; }
            /// <summary>
            /// Builds display lines for repurchase settings, all package lines first and then one
            /// line per single exercise. A package contributes one line per entry in its
            /// RepurchasePrices, so a package with no entries adds nothing.
            /// </summary>
            public List<string> RepurchasePrises
            {
                get
                {
                    var repurchasePriceLines = new List<string>();
                    // For package Basic with exercise Precision, price 2.5 and limit 3, the line
                    // is "Package: Basic; Precision - 2.5 (3)". A null limit prints as empty
                    // parentheses "()". Numbers are formatted with the current culture.
                    repurchasePriceLines.AddRange(PackageItems.SelectMany(pi =>
                        pi.RepurchasePrices.Select(rp =>
                            $"Package: {pi.PackageName}; {rp.ExerciseName} - {rp.RepurchasePrice} ({rp.RepurchaseLimit})")));
                    // Same pattern without the package prefix, and each line ends with a space,
                    // for example "Precision - 2.5 (3) ".
                    repurchasePriceLines.AddRange(Exercises.Select(s =>
                        $"{s.Name} - {s.RepurchasePrice} ({s.RepurchaseLimit}) "));
                    return repurchasePriceLines;
                }
            }

            /// <summary>
            /// Lists one "Package: name" entry per package, then the name of each single exercise;
            /// two packages and one exercise give three entries, packages first.
            /// </summary>
            public List<string> ExercisesNames
            {
                get
                {
                    var exercises = new List<string>();
                    exercises.AddRange(PackageItems.Select(ep => $"Package: {ep.PackageName}"));
                    exercises.AddRange(Exercises.Select(s => s.Name));
                    return exercises;
                }
            }
            public decimal EntryFee { get; set; }

            /// <summary>
            /// The users of this group; their count feeds ParticipationGroupNameWithUsersCount.
            /// </summary>
            public List<GetIntelligentAssignmentListUserItemsContract> UserItems { get; set; }
        }
        /// <summary>
        /// A package with its name and per-exercise repurchase settings; RepurchasePrices starts
        /// empty.
        /// </summary>
        public class PackageItem
        {
            public PackageItem()
            {
                RepurchasePrices = new List<PackageItemExerciseRepurchase>();
            }
            public Guid PackageId { get; set; }
            public string PackageName { get; set; }
            public List<PackageItemExerciseRepurchase> RepurchasePrices { get; set; }
            public class PackageItemExerciseRepurchase
            {
                public Guid ExerciseDefinitionId { get; set; }
                public string ExerciseName { get; set; }
                public decimal RepurchasePrice { get; set; }
                public int? RepurchaseLimit { get; set; }
                /// <summary>
                /// Nullable, unlike ExerciseItem.Count.
                /// </summary>
                public int? ExerciseCount { get; set; }
            }
        }
        /// <summary>
        /// A single exercise attached directly to a group, outside any package.
        /// </summary>
        public class ExerciseItem
        {
            public Guid ExerciseDefinitionId { get; set; }
            public string Name { get; set; }
            public int Count { get; set; }
            public decimal RepurchasePrice { get; set; }
            public int? RepurchaseLimit { get; set; }
        }
        /// <summary>
        /// A user in a group, with its own AssignmentId and its exercise progress; Exercises starts
        /// empty.
        /// </summary>
        public class GetIntelligentAssignmentListUserItemsContract
        {
            public GetIntelligentAssignmentListUserItemsContract() =>
                Exercises = new List<GetIntelligentAssignmentListExerciseItemsContract>();

            public string UserId { get; set; }
            /// <summary>
            /// May be null showing individual users
            /// </summary>
            public Guid? OrganizationId { get; set; }
            public string OrganizationName { get; set; }
            public string Name { get; set; }
            public string FirstName { get; set; }
            public string NationName { get; set; }

            public Guid AssignmentId { get; set; }
            public List<GetIntelligentAssignmentListExerciseItemsContract> Exercises { get; set; }
        }

        /// <summary>
        /// A user filter attached to a group, with two ids, a name and the filter data.
        /// </summary>
        public class GetIntelligentAssignmentListUserFilterItem
        {
            public Guid UserFilterDbId { get; set; }
            public Guid UserFilterId { get; set; }
            /// <summary>
            /// May be null; UserFilterNames then shows "" for it.
            /// </summary>
            public string UserFilterName { get; set; }
            public UserFilterContract UserFilterData { get; set; }
        }
        public class GetIntelligentAssignmentListExerciseItemsContract
        {
            /// <summary>
            /// Not the definitionId, but the existing item in the user
            /// </summary>
            public Guid ItemId { get; set; }
            /// <summary>
            /// The actual exercise id
            /// </summary>
            public Guid? ExerciseDefinitionId { get; set; }
            public string ExerciseName { get; set; }
            /// <summary>
            /// Nullable, while Finished and Paused are plain ints defaulting to 0.
            /// </summary>
            public int? Count { get; set; }
            public int Finished { get; set; }
            public int Paused { get; set; }
        }
    }
}
