/*
 * Pairs a stored weapon resource's id, name, package, deletion and system-package flags with the
 * weapon data itself.
 */
using Artemis.Common.DataModels.WeaponInformations;
using System;

namespace ResourceServer.Common.Models.Resources
{
    public class WeaponResourceModelContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string PackageName { get; set; }
        public bool CanDelete { get; set; }
        public bool SystemPackage { get; set; }
        public Weapon Weapon { get; set; }
    }
}
