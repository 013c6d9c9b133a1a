/*
 * Request keyed by lane number, member id, organization Guid and session Guid.
 */
using System;

namespace RangeOperations.Common.Models.Contracts
{
    public class GetActiveExerciseCollectionRequest
    {
        public int Lane { get; set; }

        public string MemberId { get; set; }

        public Guid OrganizationId { get; set; }

        public Guid SessionId { get; set; }
    }
}
