/*
 * Lists one package by id, name, version, description, minimum component version, system flag and
 * apply date. Unlike MetaInfo.PackageId, the id here is a string rather than a Guid.
 */
using System;

namespace StyxModels
{
    public class Package
    {
        public string packageId { get; set; }
        public string packageName { get; set; }
        public string version { get; set; }
        public string description { get; set; }
        public string minimumComponentVersion { get; set; }
        public bool systemPackage { get; set; }
        public DateTime applyDate { get; set; }
    }
}
