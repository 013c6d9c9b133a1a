namespace Artemis.GuiComponents.Common.Interfaces.TargetPicture;

/// <summary>
/// Component side of trajectory drawing; the controller decides what is drawn.
/// </summary>
public interface ITargetPictureTrajectoryComponents
{
    /// <summary>
    /// Draws the trajectory object
    /// </summary>
    void DrawTrajectory();
}
