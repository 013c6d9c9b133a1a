/*
 * Attaches one string value to a resource for import; the resource is identified by its id, its
 * resource type and its component type.
 */
using System;
using Hephaistos.Common.Definitions;
using ResourceServer.Common.Models.Enums;

namespace ResourceServer.Common.Models.Resources.ImportExport
{
    public class ImportStringMappingModel
    {
        public Guid Id { get; set; }
        public Guid ResourceId { get; set; }
        public ResourceType ResourceType { get; set; }
        public HephaistosComponentType HephaistosComponentType { get; set; }
        public string Value { get; set; }
    }
}
