/*
 * Response listing session rows with a separately set TotalCount. Each row carries the session id,
 * creation time, user and organization details, state and an optional lane.
 */
using RangeOperations.Common.Enums;
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class GetAllSessionsResponse
    {
        public GetAllSessionsResponse()
        {
            Sessions = new List<SessionDbResponse>();
        }

        public List<SessionDbResponse> Sessions { get; set; }

        public int TotalCount { get; set; }

        public class SessionDbResponse
        {
            public Guid Id { get; set; }

            public DateTime CreatedAt { get; set; }

            /// <summary>
            /// Nullable, so a row may have no linked user database id.
            /// </summary>
            public Guid? UserDbId { get; set; }

            public string UserId { get; set; }

            public string Name { get; set; }

            public string FirstName { get; set; }

            /// <summary>
            /// The organization id is a string here.
            /// </summary>
            public string OrganizationId { get; set; }

            public string OrganizationName { get; set; }
            /// <summary>
            /// The state appears twice, as a string and as the UserSessionState enum; nothing here
            /// keeps the two in step.
            /// </summary>
            public string UserSessionStateString { get; set; }
            public UserSessionState Status { get; set; }

            public int? Lane { get; set; }
        }
    }
}
