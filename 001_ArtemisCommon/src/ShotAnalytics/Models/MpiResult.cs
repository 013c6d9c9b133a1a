namespace Artemis.Common.ShotAnalytics.Models;

/// <summary>
/// Result of the MPI calculation.
/// </summary>
public class MpiResult
{
    /// <summary>
    /// Mean impact point in metres; (0,0) for no shots.
    /// </summary>
    public double XInM { get; set; }

    public double YInM { get; set; }
}
