/*
 * Links a source resource to a target resource for import. Each side carries its id, its
 * ResourceType and a HephaistosComponentType, so one row can join resources of different kinds.
 */
using System;
using Hephaistos.Common.Definitions;
using ResourceServer.Common.Models.Enums;

namespace ResourceServer.Common.Models.Resources.ImportExport
{
    public class ImportResourceToResourceMappingModel
    {
        public Guid Id { get; set; }

        public Guid SourceResourceId { get; set; }

        public ResourceType SourceResourceType { get; set; }
        public HephaistosComponentType SourceHephaistosComponentType { get; set; }

        public Guid TargetResourceId { get; set; }

        public ResourceType TargetResourceType { get; set; }
        public HephaistosComponentType TargetHephaistosComponentType { get; set; }
    }
}
