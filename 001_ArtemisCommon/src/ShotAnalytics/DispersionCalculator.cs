/*
 * Gives the sample standard deviation around a given mean, dividing by count minus one. Fewer than
 * two values give 0.
 */
namespace Artemis.Common.ShotAnalytics;

public static class DispersionCalculator
{
    public static double Compute(IReadOnlyCollection<double> values, double mean)
    {
        if (values.Count < 2)
        {
            return 0;
        }

        return Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / (values.Count - 1));
    }
}
