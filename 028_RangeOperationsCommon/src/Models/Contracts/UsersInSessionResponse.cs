/*
 * Response listing the users in a session, each with a user reference, names, an organization and
 * a computed display string.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class UsersInSessionResponse
    {
        public UsersInSessionResponse()
        {
            UsersInSession = new List<UserInSessionResponse>();
        }

        public List<UserInSessionResponse> UsersInSession { get; set; }
    }

    public class UserInSessionResponse
    {
        /// <summary>
        /// Despite its name, UserId holds a SessionUserModel, not a string.
        /// </summary>
        public SessionUserModel UserId { get; set; }

        public string Name { get; set; }

        public string FirstName { get; set; }

        public string OrganizationName { get; set; }

        public string Display
        {
            get
            {
                // For example, Name "Doe", FirstName "Jane" and OrganizationName "Club" give "Doe
                // Jane (Club)"; a null part becomes empty, since string concatenation treats null
                // as empty.
                return Name + " " + FirstName + " (" + OrganizationName + ")";
            }
        }
    }
}
