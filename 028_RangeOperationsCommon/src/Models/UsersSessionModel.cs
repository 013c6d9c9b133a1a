/*
 * Groups sessions under one user id and one organization id; the session list starts empty rather
 * than null.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models
{
    public class UsersSessionModel
    {
        public UsersSessionModel()
        {
            Sessions = new List<UserSessionModel>();
        }

        public string UserId { get; set; }

        public string OrganizationId { get; set; }

        public List<UserSessionModel> Sessions { get; set; }
    }
}
