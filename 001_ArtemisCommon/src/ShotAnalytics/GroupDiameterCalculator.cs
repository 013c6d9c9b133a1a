/*
 * Returns the largest center-to-center distance between any two shots. Fewer than two shots give
 * 0.
 */
using Artemis.Common.DataModels;

namespace Artemis.Common.ShotAnalytics;

public static class GroupDiameterCalculator
{
    public static double Compute(List<ArtemisShot> shots)
    {
        var maxGroupDiameter = 0.0;
        for (var i = 0; i < shots.Count; i++)
        {
            var shotA = shots[i];
            // Starting j at i + 1 skips self-pairs and repeats, so 10 shots need 45 checks.
            for (var j = i + 1; j < shots.Count; j++)
            {
                var shotB = shots[j];
                var dx = shotA.XCoordinateInM - shotB.XCoordinateInM;
                var dy = shotA.YCoordinateInM - shotB.YCoordinateInM;
                var diameter = Math.Sqrt((dx * dx) + (dy * dy));

                if (diameter > maxGroupDiameter)
                {
                    maxGroupDiameter = diameter;
                }
            }
        }

        return maxGroupDiameter;
    }
}
