/*
 * Flat response describing one user's session exercise: session and user identity, tenant and
 * organization, names, state, an optional lane, raw data, and the start and update dates.
 */
using RangeOperations.Common.Enums;
using System;

namespace RangeOperations.Common.Models.Contracts
{
    public class SessionExerciseResponse
    {
        public Guid SessionId { get; set; }
        public string UserId { get; set; }
        public string MemberTenantId { get; set; }
        public string OrganizationName { get; set; }
        /// <summary>
        /// UserId is a string while UserDbId is a Guid; both are carried.
        /// </summary>
        public Guid UserDbId { get; set; }
        public string FirstName { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public UserSessionState Status { get; set; }
        public int? Lane { get; set; }
        public string Data { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// UpdateDate is nullable while StartDate is not.
        /// </summary>
        public DateTime? UpdateDate { get; set; }
    }
}
