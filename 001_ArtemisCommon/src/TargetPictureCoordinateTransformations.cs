/*
 * Maps shot coordinates to target-picture positions and back. CoordinateFactor gives picture units
 * per coordinate unit: 10 per millimeter and 10000 per meter, so both come out in tenths of a
 * millimeter. The forward overloads apply FlipY, scale, and then shift by a center. The
 * RectangleD-to-Viewbox overload reverses this by subtracting the center, applying FlipY and
 * dividing.
 */
using Artemis.Common.Drawing.Extensions;
using Artemis.Common.Drawing.Primitives;

namespace Artemis.Common;

public static class TargetPictureCoordinateTransformations
{
    private const double CoordinateInMillimetersFactor = 10;
    private const double CoordinateInMetersFactor = 10000;

    public enum CoordinateFormat
    {
        Millimeters,
        Meters,
    }

    /// <summary>
    /// Unknown enum values fall back to the meters factor.
    /// </summary>
    public static double CoordinateFactor(this CoordinateFormat coordinateFormat)
    {
        return coordinateFormat switch
        {
            CoordinateFormat.Millimeters => CoordinateInMillimetersFactor,
            CoordinateFormat.Meters => CoordinateInMetersFactor,
            _ => CoordinateInMetersFactor,
        };
    }

    /// <summary>
    /// Combines the source-to-destination factor with the format factor and places points around
    /// the destination center. ToList evaluates the points at call time.
    /// </summary>
    public static IEnumerable<PointD> TransformPoints(Viewbox source, RectangleD destination, IEnumerable<PointD> points, CoordinateFormat coordinateFormat)
    {
        var sourceRectangle = source.ToRectangleD();
        var factor = sourceRectangle.TransformFactor(destination) * coordinateFormat.CoordinateFactor();
        var destinationCenter = destination.Center();

        return points.Select(p => TransformPoint(p, factor, destinationCenter)).ToList();
    }

    public static PointD TransformPoint(RectangleD source, Viewbox destination, PointD point, CoordinateFormat coordinateFormat)
    {
        // Taking the smaller ratio gives both axes one factor. A 200x100 source over a 2000x2000
        // viewbox in Meters gives min(0.1, 0.05) × 10000 = 500.
        var factor = Math.Min(source.Width / destination.Width, source.Height / destination.Height) * coordinateFormat.CoordinateFactor();

        return (point - source.Center()).FlipY() / factor;
    }

    public static IEnumerable<PointD> TransformPoints(Viewbox viewbox, IEnumerable<PointD> points, CoordinateFormat coordinateFormat)
    {
        var viewboxRectangleD = viewbox.ToRectangleD();
        var factor = coordinateFormat.CoordinateFactor();
        var viewboxCenter = viewboxRectangleD.Center();

        return points.Select(p => TransformPoint(p, factor, viewboxCenter)).ToList();
    }

    public static PointD TransformPoint(Viewbox viewbox, PointD point, CoordinateFormat coordinateFormat)
    {
        var viewboxRectangleD = viewbox.ToRectangleD();
        var factor = coordinateFormat.CoordinateFactor();
        var viewboxCenter = viewboxRectangleD.Center();

        return TransformPoint(point, factor, viewboxCenter);
    }

    public static PointD TransformPoint(PointD point, CoordinateFormat coordinateFormat)
    {
        var factor = coordinateFormat.CoordinateFactor();

        return point.FlipY() * factor;
    }

    public static double GetInscribedCircleRadius(Viewbox viewbox, CoordinateFormat coordinateFormat)
    {
        // Converts half the shortest viewbox side back to coordinate units, so a shortest side of
        // 20000 in Meters gives 1.
        return viewbox.ToRectangleD().GetShortestSide() / (2 * coordinateFormat.CoordinateFactor());
    }

    /// <summary>
    /// Scaling comes before the center is added, so the coordinate origin lands exactly on the
    /// center.
    /// </summary>
    private static PointD TransformPoint(PointD point, double factor, PointD center)
    {
        return point.FlipY() * factor + center;
    }
}
