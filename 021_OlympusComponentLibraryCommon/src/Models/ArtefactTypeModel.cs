namespace Olympus.ComponentLibrary.Common.Models;

/// <summary>
/// Represents the model for an artifact type.
/// </summary>
public class ArtefactTypeModel
{
    /// <summary>
    /// Gets or sets the name of the artifact type.
    /// </summary>
    public string ArtifactTypeName { get; set; }

    /// <summary>
    /// Gets or sets the translation key of the artifact type.
    /// </summary>
    public string ArtifactTypeTranslationKey { get; set; }

    /// <summary>
    /// The parameterless constructor lets serializers create the model and fill its properties
    /// afterwards.
    /// </summary>
    public ArtefactTypeModel()
    {
    }
}
