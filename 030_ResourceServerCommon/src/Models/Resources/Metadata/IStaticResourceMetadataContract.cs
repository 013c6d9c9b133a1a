namespace ResourceServer.Common.Models.Resources.Metadata;

/// <summary>
/// A component's metadata should inherits <see cref="IStaticResourceMetadataContract"/>. It contains <see cref="MetadataName"/>and <see cref="MetadataComment"/> which are highly relevant for all the components during deployment as well as in the Exercise Editor.
/// </summary>
public interface IStaticResourceMetadataContract : IResourceMetadataContract
{
    /// <summary>
    /// Display name to associate along with all the component resources
    /// </summary>
    string MetadataName { get; set; }

    /// <summary>
    /// Description corresponding to the metadata
    /// </summary>
    string MetadataComment { get; set; }
}
