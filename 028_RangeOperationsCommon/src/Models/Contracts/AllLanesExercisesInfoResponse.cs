/*
 * Response listing exercise and session information per lane, one nested entry per lane with
 * exercise state, session status and the user's display details.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class AllLanesExercisesInfoResponse
    {
        /// <summary>
        /// The list starts empty, so entries can be added without a null check.
        /// </summary>
        public AllLanesExercisesInfoResponse()
        {
            Lanes = new List<LanesExercisesInfoResponse>();
        }

        public List<LanesExercisesInfoResponse> Lanes { get; set; }

        public class LanesExercisesInfoResponse
        {
            public int Lane { get; set; }

            /// <summary>
            /// The exercise state and the session status are carried as plain strings, not enums.
            /// </summary>
            public string ExerciseState { get; set; }
            public string ExerciseName { get; set; }

            public string SessionStatus{ get; set; }

            public Guid UserDbId { get; set; }

            public string DisplayName { get; set; }

            public string Organization { get; set; }
        }
    }
}
