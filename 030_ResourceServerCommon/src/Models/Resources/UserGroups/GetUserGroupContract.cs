/*
 * Extends UserGroupContract with its package name, whether that is a system package, and whether
 * the group can be deleted.
 */
using ResourceServer.Common.Models.Resources.Shared;

namespace ResourceServer.Common.Models.Resources.UserGroups
{
    public class GetUserGroupContract : UserGroupContract, ICanBeDeleted, IPackageNameContract
    {
        public string PackageName { get; set; }

        public bool CanBeDeleted { get; set; }

        public bool SystemPackage { get; set; }
    }
}
