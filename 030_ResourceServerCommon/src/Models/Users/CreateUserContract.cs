using System;

namespace ResourceServer.Common.Models
{
    /// <summary>
    /// A new user; the server gives it its database id.
    /// </summary>
    public class CreateUserContract
    {
        public string UserId { get; set; }
        public Guid OrganizationId { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
    }
}
