/*
 * Request carrying a user session id with user and organization ids, the user database id, an
 * optional lane and the state as a string.
 */
using System;

namespace RangeOperations.Common.Models.Contracts
{
    public class UpdateUserSessionRequest
    {
        public Guid Id { get; set; }

        public string UserId { get; set; }

        public string OrganizationId { get; set; }

        public Guid UserDbId { get; set; }

        public int? Lane { get; set; }

        public string UserSessionStateString { get; set; }
    }
}
