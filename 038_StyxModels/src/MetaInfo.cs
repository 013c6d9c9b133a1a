/*
 * Describes a package: its name, Guid, description, version and minimum component version, a
 * system-package flag, and the FileEntry items it contains.
 */
using System;
using System.Collections.Generic;

namespace StyxModels
{
    public class MetaInfo
    {
        public string Name { get; set; }
        public Guid PackageId { get; set; }
        public string Description { get; set; }
        public string MinimumComponentVersion { get; set; }
        public string Version { get; set; }
        public bool SystemPackage { get; set; }
        /// <summary>
        /// Null until assigned, because no empty list is created here.
        /// </summary>
        public List<FileEntry> Entries { get; set; }
    }
}
