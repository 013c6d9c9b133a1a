using System;

using Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture;

namespace Artemis.GuiComponents.Common.Interfaces.TargetPicture;

public interface ITargetPictureTrajectoryController
{
    /// <summary>
    /// Raised whenever TrajectoryPayload changes; payload is null when no trajectory is shown.
    /// </summary>
    event EventHandler? TrajectoryChanged;

    TrajectoryPayload? TrajectoryPayload { get; }

    /// <summary>
    /// Draws the trajectory to the default layers using the specific color
    /// </summary>
    /// <param name="trajectoryData"></param>
    /// <param name="color"></param>
    void DrawTrajectory(TrajectoryData trajectoryData, string color);

    /// <summary>
    /// Draws the trajectory to the default layers
    /// </summary>
    /// <param name="trajectoryData"></param>
    void DrawTrajectory(TrajectoryData trajectoryData);

    /// <summary>
    /// Moves the trajectory the TrajectoryData.DistanceX and TrajectoryData.DistanceY
    /// </summary>
    /// <param name="trajectoryData"></param>
    void MoveTrajectory(TrajectoryData trajectoryData);

    /// <summary>
    /// Clears the trajectory from the defauly layers, except for the trajectoryData.KeepLastShotTrajectoryVisible
    /// </summary>
    /// <param name="trajectoryData"></param>
    void ClearTrajectory(TrajectoryData trajectoryData);

    /// <summary>
    /// Clears all trajectories, with no exception for the last shot.
    /// </summary>
    void ClearTrajectory();
}
