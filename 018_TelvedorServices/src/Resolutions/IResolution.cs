/*
 * Describes a resolution by its ResolutionIdentifier plus two pixel values held as strings.
 */
namespace Telvedor.Services.Resolutions
{
    public interface IResolution
    {
        ResolutionIdentifier ResolutionIdentifier { get; }

        string WinPx { get; }

        string HinPx { get; }
    }
}
