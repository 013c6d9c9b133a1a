using Telvedor.Services.Resolutions;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class ResolutionPayload
{
    /// <summary>
    /// View and window take different entries from Resolutions.Defaults, indexes 4 and 0.
    /// </summary>
    public Resolution ViewResolution { get; set; } = Resolutions.Defaults[4];

    public Resolution WindowResolution { get; set; } = Resolutions.Defaults[0];

    public Rotation ViewRotation { get; set; } = new Rotation();

    public Rotation WindowRotation { get; set; } = new Rotation();

    public Offset ViewOffset { get; set; } = new Offset();
}
