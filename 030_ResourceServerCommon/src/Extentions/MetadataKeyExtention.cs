/*
 * Builds ResourceProviderContainerMetadataKey values from a resource type, a Hephaistos component
 * type, or both. Each overload creates a new key and sets both of its fields.
 */
using Hephaistos.Common.Definitions;
using ResourceServer.Common.Models.Enums;
using ResourceServer.Common.Models.Resources;

namespace ResourceServer.Common.Extentions;

public static class MetadataKeyExtention
{
    public static ResourceProviderContainerMetadataKey GetMetadataKey(this HephaistosComponentType hephaistosComponentType)
    {
        // A component type given alone is always paired with ResourceType.HephaistosDefinition.
        return new ResourceProviderContainerMetadataKey { ResourceType = ResourceType.HephaistosDefinition, HephaistosDefinition = hephaistosComponentType };
    }

    public static ResourceProviderContainerMetadataKey GetMetadataKey(this ResourceType resourceType)
    {
        // HephaistosDefinition stays at its enum default, so these keys name no component.
        return new ResourceProviderContainerMetadataKey { ResourceType = resourceType, HephaistosDefinition = default };
    }

    /// <summary>
    /// Here the caller chooses which resource type to pair with the component.
    /// </summary>
    public static ResourceProviderContainerMetadataKey GetMetadataKey(this ResourceType resourceType, HephaistosComponentType hephaistosComponentType)
    {
        return new ResourceProviderContainerMetadataKey { ResourceType = resourceType, HephaistosDefinition = hephaistosComponentType };
    }
}
