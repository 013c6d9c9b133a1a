/*
 * Response describing the ranking groups of an open-format competition under one flexible
 * assignment list. Each group has user filters, an optional participation group, and per-exercise
 * entries that list users and count finished exercises. Every list is created in a constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artemis.Common.DataModels;

namespace RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;

public class ParticipationGroupsOpenFormatCompetitionRankingGroupsResponse
{
    public ParticipationGroupsOpenFormatCompetitionRankingGroupsResponse()
    {
        Items = new List<Item>();
    }
    public List<Item> Items { get; set; }
	public Guid FlexibleAssignmentListId { get; set; }

	public class Item
    {
        public Item()
        {
            UserFilters = new List<UserFilterItem>();
            ExerciseItems = new List<ExerciseItem>();
        }
        public string Name { get; set; }
        public Guid RankingGroupId { get; set; }
        public List<UserFilterItem> UserFilters { get; set; }

        /// <summary>
        /// Nullable, so a group may belong to no participation group.
        /// </summary>
        public Guid? ParticipationGroupId { get; set; }
        public string ParticipationGroupName { get; set; }
        public List<ExerciseItem> ExerciseItems { get; set; }

		/// <summary>
		/// Recomputed on every read as the sum over ExerciseItems. Entries with 2 and 3 finished
		/// give 5, and a group with no entries gives 0.
		/// </summary>
		public int FinishedExercises => ExerciseItems.Sum(e => e.FinishedExercises);
	}

    public class UserFilterItem
    {
        public Guid UserFilterId { get; set; }
        public string UserFilterName { get; set; }
    }

    public class ExerciseItem
    {
        public ExerciseItem()
        {
            Users = new List<UserDataModel>();
        }
        /// <summary>
        /// Id of the group base this exercise entry belongs to, set alongside the exercise
        /// definition id.
        /// </summary>
        public Guid RankingGroupBaseId { get; set; }
        public Guid ExerciseDefinitionId { get; set; }
        public string ExerciseName { get; set; }
        public int FinishedExercises { get; set; }
        public List<UserDataModel> Users { get; set; }
    }
}
