/*
 * Returns ranking data as nested lists: ranking groups hold exercise groups, which hold users, who
 * hold their exercise results. Each level's constructor creates its child list empty, so any level
 * may be returned with no children. Extra data at the ranking group level and each exercise result
 * are passed as raw JSON strings, not typed objects.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.RangeCompetition
{
    public class GetRankingExercisesResponse
    {
        public GetRankingExercisesResponse()
        {
            RankingGroupItems = new List<RankingGroupItem>();
        }

        public List<RankingGroupItem> RankingGroupItems { get; set; }
        public class RankingGroupItem
        {
            public RankingGroupItem()
            {
                ExerciseGroups = new List<ExerciseGroupItem>();
            }

            /// <summary>
            /// Raw JSON text passed through unparsed.
            /// </summary>
            public string AdditionalJsonData { get; set; }
            public Guid RankingGroupId { get; set; }
            public string Name { get; set; }
            public List<ExerciseGroupItem> ExerciseGroups { get; set; }
        }

        public class ExerciseGroupItem
        {
            public ExerciseGroupItem()
            {
                Users = new List<UserItem>();
            }

            public string ExerciseName { get; set; }
            /// <summary>
            /// Exercise groups are keyed by definition id, with the name carried alongside.
            /// </summary>
            public Guid ExerciseDefinitionId { get; set; }
            public List<UserItem> Users { get; set; }
        }

        public class UserItem
        {
            public UserItem()
            {
                ExerciseResultItems = new List<ExerciseResultItem>();
            }

            /// <summary>
            /// A user is identified by UserId together with OrganizationId.
            /// </summary>
            public string UserId { get; set; }
            public Guid OrganizationId { get; set; }
            public string DisplayName { get; set; }

            public List<ExerciseResultItem> ExerciseResultItems { get; set; }
        }
        public class ExerciseResultItem
        {
            public Guid ExerciseResultId { get; set; }
            /// <summary>
            /// The result stored as a JSON string, paired with its own result id and assignment id.
            /// </summary>
            public string ExerciseResultJson { get; set; }
            public Guid AssignmentId { get; set; }
        }
    }

}
