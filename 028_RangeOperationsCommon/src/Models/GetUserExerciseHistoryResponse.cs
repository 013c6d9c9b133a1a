using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models
{
    public class GetUserExerciseHistoryResponse
    {
        public GetUserExerciseHistoryResponse()
        {
            // Records starts as an empty list, so a user without history gets an empty list rather
            // than null.
            Records = new List<UserHistoryRecord>();
        }

        public string Name { get; set; }

        public string FirstName { get; set; }

        public string FirerId { get; set; }

        public List<UserHistoryRecord> Records { get; set; }

        public class UserHistoryRecord
        {
            /// <summary>
            /// The session start is carried twice, as this string and as StartSessionDate. Nothing
            /// in this type keeps the two in step.
            /// </summary>
            public string StartSessionDateString { get; set; }
            /// <summary>
            /// The start date of the session
            /// </summary>
            public DateTime StartSessionDate { get; set; }
            /// <summary>
            /// The sessionId of the user. Can help to get the full exercise information as session exercise
            /// </summary>
            public Guid SessionId { get; set; }
            /// <summary>
            /// The exercise name
            /// </summary>
            public string ExerciseName { get; set; }
            /// <summary>
            /// The exerciseId. Can help to get the full exercise information as session exercise
            /// </summary>
            public Guid ExerciseId { get; set; }
            /// <summary>
            /// The count of shots.
            /// </summary>
            public int ShotsCount { get; set; }
            /// <summary>
            /// The start date of the exercise
            /// </summary>
            public string ExerciseStartDateUtc { get; set; }
            /// <summary>
            /// This is the typed counterpart of ExerciseStartDateUtc, but its DateTime Kind is not
            /// fixed by this type. Do not assume it is UTC.
            /// </summary>
            public DateTime ExerciseStartDate { get; set; }
            /// <summary>
            /// The firing lane.
            /// </summary>
            public int? Lane { get; set; }

            public string Comment { get; set; }
        }
    }
}
