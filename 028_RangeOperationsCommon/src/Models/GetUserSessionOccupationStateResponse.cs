/*
 * Response listing occupation states, each tying a user, an organization and a display name to a
 * lane, an exercise with its state and name, and a session.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models
{
    public class GetUserSessionOccupationStateResponse
    {
        public GetUserSessionOccupationStateResponse()
        {
            States = new List<UserSessionOccupationStateResponse>();
        }

        public List<UserSessionOccupationStateResponse> States { get; set; }

        public class UserSessionOccupationStateResponse
        {
            public string UserId { get; set; }
            /// <summary>
            /// OrganizationId is a string here, while the matching request uses a Guid.
            /// </summary>
            public string OrganizationId { get; set; }
            public string DisplayName { get; set; }
            public int Lane { get; set; }
            /// <summary>
            /// ExerciseId is not nullable here, unlike in the request.
            /// </summary>
            public Guid ExerciseId { get; set; }
            public string ExerciseState { get; set; }
            public string ExerciseName { get; set; }
            public Guid SessionId { get; set; }
        }
    }
}
