/*
 * Response with exercise rows and a separately set TotalCount. Each row joins exercise and session
 * identity with the user's name, organization, lane and date, together with the shot count, result
 * data and comment.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class GetExercisesResponse
    {
        public GetExercisesResponse()
        {
            Exercises = new List<ExerciseResponse>();
        }

        public int TotalCount { get; set; }

        public List<ExerciseResponse> Exercises { get; set; }

        public class ExerciseResponse
        {
            public Guid Id { get; set; }

            /// <summary>
            /// ExerciseId and SessionId are separate from the row's own Id.
            /// </summary>
            public Guid ExerciseId { get; set; }

            public Guid SessionId { get; set; }

            public string Name { get; set; }

            public string FirstName { get; set; }

            public bool IsDefaultUser { get; set; }

            public int? Lane { get; set; }

            public string ExerciseName { get; set; }
            /// <summary>
            /// The count is named ShootsCount here, while other models use ShotsCount.
            /// </summary>
            public int ShootsCount { get; set; }

            public string OrganizationName { get; set; }
            public DateTime ExerciseDate { get; set; }
            /// <summary>
            /// ResultData is a raw string.
            /// </summary>
            public string ResultData { get; set; }

            public string Comment { get; set; }
        }
    }
}
