/*
 * Carries the name and UserGroupId needed to create a user group.
 */
namespace ResourceServer.Common.Models.Resources.UserGroups
{
    public class CreateUserGroupContract
    {
        public string Name { get; set; }
        public string UserGroupId { get; set; }
    }
}
