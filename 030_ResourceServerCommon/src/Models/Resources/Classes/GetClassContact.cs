/*
 * Extends ClassContract with its package name, a system-package flag and whether the class can be
 * deleted.
 */
using ResourceServer.Common.Models.Resources.Shared;

namespace ResourceServer.Common.Models.Resources.Classes
{
    public class GetClassContact : ClassContract, ICanBeDeleted, IPackageNameContract
    {
        public string PackageName { get; set; }

        public bool CanBeDeleted { get; set; }

        public bool SystemPackage { get; set; }
    }
}
