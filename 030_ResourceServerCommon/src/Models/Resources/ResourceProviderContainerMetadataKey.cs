using Hephaistos.Common.Definitions;
using ResourceServer.Common.Models.Enums;

namespace ResourceServer.Common.Models.Resources
{
    /// <summary>
    /// Identifies a kind of resource container: its ResourceType and, for Hephaistos definitions,
    /// the component type. Two keys with the same values are equal.
    /// </summary>
    public record ResourceProviderContainerMetadataKey
    {
        public ResourceType ResourceType { get; set; }
        public HephaistosComponentType HephaistosDefinition { get; set; }
    }
}
