/*
 * Extends OrganizationContract with a package name, deletion and system-package flags, and
 * nullable flag and favourite exercise ids that may be left unset.
 */
using System;
using ResourceServer.Common.Models.Resources.Shared;

namespace ResourceServer.Common.Models.Resources.Organizations
{
    public class GetOrganizationContract : OrganizationContract, ICanBeDeleted, IPackageNameContract
    {
        public string PackageName { get; set; }
        public string Code { get; set; }

        public bool CanBeDeleted { get; set; }

        public bool SystemPackage { get; set; }

        public Guid? FlagId { get; set; }

        public Guid? FavouriteExerciseId { get; set; }
    }
}
