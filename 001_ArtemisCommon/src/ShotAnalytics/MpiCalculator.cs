using Artemis.Common.DataModels;
using Artemis.Common.ShotAnalytics.Models;

namespace Artemis.Common.ShotAnalytics;

/// <summary>
/// Calculation of the mean point of impact (MPI) for a collection of shots.
/// </summary>
public static class MpiCalculator
{
    /// <summary>
    /// Plain average of the coordinates; null or empty input gives (0,0).
    /// </summary>
    public static MpiResult Compute(List<ArtemisShot> shots)
    {
        if (shots == null || shots.Count == 0)
        {
            return new MpiResult();
        }

        var xM = 0.0;
        shots.ForEach(shot => { xM += shot.XCoordinateInM; });

        // Example: X values 1, 2 and 6 sum to 9, giving 3.
        xM /= shots.Count;

        var yM = 0.0;
        shots.ForEach(shot => { yM += shot.YCoordinateInM; });

        yM /= shots.Count;

        return new MpiResult
        {
            XInM = xM,
            YInM = yM,
        };
    }
}
