/*
 * Describes a static resource file by its name, file name, package and Uri, plus its database id
 * with deletion and system-package flags. It also holds the metadata name and comment, which
 * IStaticResourceMetadataContract shares with UpdateStaticResourceContract.
 */
using System;
using ResourceServer.Common.Models.Resources.Metadata;

namespace ResourceServer.Common.Models.Resources
{
    public class StaticResourceContract : IStaticResourceMetadataContract
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public string PackageName { get; set; }
        public string Uri { get; set; }


        public Guid DbId { get; set; }
        public bool CanDelete { get; set; }
        public bool SystemPackage { get; set; }

        public string MetadataName { get; set; }
        public string MetadataComment { get; set; }
    }
}
