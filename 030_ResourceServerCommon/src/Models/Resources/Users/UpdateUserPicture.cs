/*
 * Adds a resource id to the picture fields; the inherited ToString leaves it out.
 */
using System;

namespace ResourceServer.Common.Models.Resources.Users
{
    public class UpdateUserPicture : CreateUserPicture
    {
        public Guid ResourceId { get; set; }
    }
}
