/*
 * Holds a circle's center coordinates and radius, in meters.
 */
namespace Artemis.Common.ShotAnalytics.Models;

public class CloudResult
{
    public double CenterXInM { get; set; }

    public double CenterYInM { get; set; }

    public double RadiusInM { get; set; }
}
