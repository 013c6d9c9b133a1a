/*
 * Response listing exercise results, one entry for each pair of session and exercise, with the
 * exercise name and its result data as a string.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class GetAllExercisesResultResponse
    {
        public GetAllExercisesResultResponse()
        {
            // Starts empty, so an empty result set is an empty list, not null.
            Exercises = new List<ExercisesResultResponse>();
        }

        public List<ExercisesResultResponse> Exercises { get; set; }

        public class ExercisesResultResponse
        {
            public Guid SessionId { get; set; }

            public Guid ExerciseId { get; set; }

            public string ExerciseName { get; set; }

            public string ResultData { get; set; }
        }
    }
}
