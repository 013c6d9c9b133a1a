/*
 * Request naming an assignment list, a ranking group and an exercise definition, used to fetch
 * ranking results.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.IntelligentAssignmentList
{
    public class GetRankingGroupResultsRankingRequest
    {
        public Guid AssignmentListId { get; set; }
        public Guid RankingGroupId { get; set; }
        public Guid ExerciseDefinitionId { get; set; }
    }
}
