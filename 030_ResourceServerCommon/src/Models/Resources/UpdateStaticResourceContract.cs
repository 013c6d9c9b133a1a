/*
 * Carries the database id of a static resource and the new metadata name and comment to store.
 */
using System;
using ResourceServer.Common.Models.Resources.Metadata;

namespace ResourceServer.Common.Models.Resources
{
    public class UpdateStaticResourceContract : IStaticResourceMetadataContract
    {
        public Guid DbId { get; set; }

        public string MetadataName { get; set; }
        public string MetadataComment { get; set; }

    }
}
