/*
 * Holds a stored definition's id, package, name, deletion and system-package flags, and its raw
 * JSON text.
 */
using System;

namespace ResourceServer.Common.Models.Resources.Hephaistos
{
    public class HephaistosDefinitionMetadata
    {
        public Guid Id { get; set; }
        public string PackageName { get; set; }
        public string Name { get; set; }


        public bool CanDelete { get; set; }

        public bool SystemPackage { get; set; }

        public string Json { get; set; }
    }
}
