/*
 * Measures each shot's distance from a given center. It returns the sample standard deviation, the
 * smallest and the largest of those distances, and uses the mean only to get the deviation.
 */
using Artemis.Common.DataModels;

namespace Artemis.Common.ShotAnalytics;

public static class MeanRadiusCalculator
{
    public static (double StandardDeviation, double Min, double Max) Compute(
        List<ArtemisShot> shots,
        double centerXInM,
        double centerYInM)
    {
        var radial = RadialCalculator.Compute(shots, centerXInM, centerYInM);
        var mean = radial.Average();
        var standardDeviation = DispersionCalculator.Compute(radial, mean);
        var minRad = radial.Min();
        var maxRad = radial.Max();

        return (standardDeviation, minRad, maxRad);
    }
}
