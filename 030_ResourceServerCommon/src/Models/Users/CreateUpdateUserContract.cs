using System;

namespace ResourceServer.Common.Models
{
    /// <summary>
    /// Answer to a user creation or update: the database id of that user.
    /// </summary>
    public class CreateUpdateUserContract
    {
        public Guid Id { get; set; }
    }
}
