/*
 * Request with a batch of occupation-state queries, each naming a user, an organization, a lane
 * and an optional exercise id.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models
{
    public class GetUserSessionOccupationStateRequest
    {
        public GetUserSessionOccupationStateRequest()
        {
            // Starts the list empty so queries can be appended.
            RequestStates = new List<UserSessionOccupationStateRequest>();
        }

        public List<UserSessionOccupationStateRequest> RequestStates { get; set; }

        public class UserSessionOccupationStateRequest
        {
            public string UserId { get; set; }

            public Guid OrganizationId { get; set; }

            public int Lane { get; set; }

            /// <summary>
            /// Nullable, so a query may leave the exercise out.
            /// </summary>
            public Guid? ExerciseId { get; set; }
        }
    }
}
