/*
 * Response with filtered exercise result items and a separate TotalCount. TotalCount is set on its
 * own and is not derived from Exercises.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.ExerciseResultData;

public class GetFilteredExerciseResultDataResponse
{
    public GetFilteredExerciseResultDataResponse()
    {
        Exercises = new List<FilteredExerciseResultItem>();
    }
    public List<FilteredExerciseResultItem> Exercises { get; set; }
    public int TotalCount { get; set; }

    /// <summary>
    /// Each item mirrors the request's filter fields and adds the exercise id and its creation
    /// time.
    /// </summary>
    public class FilteredExerciseResultItem
    {
        public Guid ExerciseId { get; set; }
        public Guid? OrganizationId { get; set; }
        public int? Lane { get; set; }
        public string MemberId { get; set; }
        public string ExerciseName { get; set; }
        public Guid? AssignmentId { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
