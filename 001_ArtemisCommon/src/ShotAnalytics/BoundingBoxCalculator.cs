/*
 * Computes the axis-aligned rectangle around all shot centers. It can optionally widen that
 * rectangle by half a caliber on each side.
 */
using Artemis.Common.DataModels;
using Artemis.Common.ShotAnalytics.Models;

namespace Artemis.Common.ShotAnalytics;

public static class BoundingBoxCalculator
{
    public static BoundingBoxResult Compute(List<ArtemisShot> shots, bool includeCaliber)
    {
        // An empty list gives a default result with all four bounds at zero.
        if (shots.Count == 0)
        {
            return new BoundingBoxResult();
        }

        // Starting each bound at the opposite extreme lets the first shot set all four values.
        var result = new BoundingBoxResult
        {
            MaxXInM = double.MinValue,
            MaxYInM = double.MinValue,
            MinXInM = double.MaxValue,
            MinYInM = double.MaxValue,
        };

        foreach (var shot in shots)
        {
            result.MinXInM = Math.Min(shot.XCoordinateInM, result.MinXInM);
            result.MinYInM = Math.Min(shot.YCoordinateInM, result.MinYInM);
            result.MaxXInM = Math.Max(shot.XCoordinateInM, result.MaxXInM);
            result.MaxYInM = Math.Max(shot.YCoordinateInM, result.MaxYInM);
        }

        if (includeCaliber)
        {
            // The first shot's caliber is applied to every side, so a 0.0045 m caliber moves each
            // edge out by 0.00225 m.
            result.MinXInM -= shots[0].CaliberInM / 2.0;
            result.MinYInM -= shots[0].CaliberInM / 2.0;
            result.MaxXInM += shots[0].CaliberInM / 2.0;
            result.MaxYInM += shots[0].CaliberInM / 2.0;
        }

        return result;
    }
}
