/*
 * Request listing pairs of session and exercise ids; the constructor starts the list empty so
 * pairs can be added directly.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class GetAllExercisesRequest
    {
        public GetAllExercisesRequest()
        {
            Exercises = new List<ExerciseRequest>();
        }

        public List<ExerciseRequest> Exercises { get; set; }

        /// <summary>
        /// Each pair names one exercise within one session.
        /// </summary>
        public class ExerciseRequest
        {
            public Guid SessionId { get; set; }

            public Guid ExerciseId { get; set; }
        }
    }
}
