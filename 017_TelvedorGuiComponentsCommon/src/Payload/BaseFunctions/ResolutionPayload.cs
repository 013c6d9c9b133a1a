using Telvedor.Services.Resolutions;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class ResolutionPayload
{
    /// <summary>
    /// View and window take different entries from Resolutions.Defaults, FullHd and None.
    /// </summary>
    public Resolution ViewResolution { get; set; } = Resolutions.Defaults[(int)ResolutionIdentifier.FullHd];

    public Resolution WindowResolution { get; set; } = Resolutions.Defaults[(int)ResolutionIdentifier.None];

    public Rotation ViewRotation { get; set; } = new Rotation();

    public Rotation WindowRotation { get; set; } = new Rotation();

    public Offset ViewOffset { get; set; } = new Offset();
}
