/*
 * Request carrying session and exercise ids plus a user identified by user id and tenant id.
 */
using System;

namespace RangeOperations.Common.Models
{
    public class ChangeUserInSessionRequest
    {
        public SessionUserModel UserDbToUse { get; set; }

        public Guid SessionId { get; set; }

        public Guid ExerciseId { get; set; }
    }
}
