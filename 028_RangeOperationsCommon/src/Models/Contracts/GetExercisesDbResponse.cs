/*
 * Response listing stored exercise rows, each with its own id, session id, optional lane, exercise
 * id, creation time, exercise name and raw data.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class GetExercisesDbResponse
    {
        public GetExercisesDbResponse()
        {
            Exercises = new List<ExercisesDbResponse>();
        }

        public List<ExercisesDbResponse> Exercises { get; set; }

        public class ExercisesDbResponse
        {
            /// <summary>
            /// Id identifies the row itself, separately from ExerciseId.
            /// </summary>
            public Guid Id { get; set; }

            public Guid SessionId { get; set; }

            /// <summary>
            /// Lane is nullable, so a row may carry no lane.
            /// </summary>
            public int? Lane { get; set; }

            public Guid ExerciseId { get; set; }

            public DateTime CreatedAt { get; set; }

            public string ExerciseName { get; set; }
            public string Data { get; set; }
        }
    }
}
