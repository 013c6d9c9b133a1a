/*
 * Carries a user group's database Guid, its textual UserGroupId and its name.
 */
using System;
using ResourceServer.Common.Models.Resources.Shared;

namespace ResourceServer.Common.Models.Resources.UserGroups
{
    public class UserGroupContract 
    {
        public Guid Id { get; set; }
        public string UserGroupId { get; set; }
        public string Name { get; set; }
    }
}
