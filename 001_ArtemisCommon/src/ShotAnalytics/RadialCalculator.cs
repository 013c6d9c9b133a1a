/*
 * Returns each shot's Euclidean distance from a given center, in input order. For example, center
 * (0,0) and shot (0.03,0.04) give 0.05.
 */
using Artemis.Common.DataModels;

namespace Artemis.Common.ShotAnalytics;

public static class RadialCalculator
{
    public static List<double> Compute(List<ArtemisShot> shots, double centerXInM, double centerYInM)
    {
        return shots.Select(s => ComputeRadialDistance(centerXInM, centerYInM, s)).ToList();
    }

    private static double ComputeRadialDistance(double centerX, double centerY, ArtemisShot s)
    {
        return Math.Sqrt(Math.Pow(s.XCoordinateInM - centerX, 2) + Math.Pow(s.YCoordinateInM - centerY, 2));
    }
}
