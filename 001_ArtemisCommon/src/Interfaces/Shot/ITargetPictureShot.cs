namespace Artemis.Common.Interfaces.Shot;

/// <summary>
/// Combines the presentation, Cartesian and polar views, so one shot exposes both coordinate forms.
/// </summary>
public interface ITargetPictureShot
    : IPresentationShot, IPresentationShot2D, IShot2DCartesian, IShot2DPolar
{
    /// <summary>
    /// If the shot is visible on the target picture, false means that this shot contains a predefined shot. (Cross, Break, etc.)
    /// </summary>
    bool Visible { get; }


    /// <summary>
    /// Caliber in metres, matching the unit of the coordinates.
    /// </summary>
    double CaliberInM { get; }

    bool Drawable { get; }

    int VisualGroup { get; }
}
