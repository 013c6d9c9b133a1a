/*
 * Returns the group's width along X, from leftmost to rightmost shot. LINQ Min throws on an empty
 * list.
 */
using Artemis.Common.DataModels;

namespace Artemis.Common.ShotAnalytics;

public static class HorizontalSpreadCalculator
{
    public static double Compute(List<ArtemisShot> shots)
    {
        var minX = shots.Min(x => x.XCoordinateInM);
        var maxX = shots.Max(x => x.XCoordinateInM);
        return maxX - minX;
    }
}
