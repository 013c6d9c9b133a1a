/*
 * One user session: its id, the user, its UserSessionState, start and update times, and an
 * optional lane that is null when none is set.
 */
using RangeOperations.Common.Enums;
using System;

namespace RangeOperations.Common.Models
{
    public class UserSessionModel
    {
        public Guid SessionId { get; set; }
        public SessionUserModel SessionUser { get; set; }
        public UserSessionState SessionState { get; set; }
        public DateTime UpdateDate { get; set; }
        public DateTime StartDate { get; set; }
        public int? Lane { get; set; }
    }
}
