using System;

namespace ResourceServer.Common.Models
{
    /// <summary>
    /// A user as the resource server stores it: Id is the database id, UserId the identifier
    /// within its organization.
    /// </summary>
    public class UserContract
    {
        public Guid Id { get; set; }
        public string UserId { get; set; }
        public Guid OrganizationId { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
    }
}
