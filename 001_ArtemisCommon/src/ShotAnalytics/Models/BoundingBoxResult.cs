/*
 * Holds the edges of an axis-aligned rectangle, in meters.
 */
namespace Artemis.Common.ShotAnalytics.Models;

public class BoundingBoxResult
{
    public double MaxXInM { get; set; }

    public double MaxYInM { get; set; }

    public double MinXInM { get; set; }

    public double MinYInM { get; set; }
}
