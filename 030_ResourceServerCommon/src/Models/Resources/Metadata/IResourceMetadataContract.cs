namespace ResourceServer.Common.Models.Resources.Metadata;

/// <summary>
/// Marks a contract that carries the metadata of a resource.
/// </summary>
public interface IResourceMetadataContract
{
}
