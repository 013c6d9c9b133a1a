namespace Artemis.Common;

public static class CoordinateTransformations
{
    /// <summary>
    /// Example: 0.05 m multiplied by 10000 gives 500 picture units.
    /// </summary>
    public const double TargetPictureCoordinateAdjustment = 10000.0;

    private static string[] ArrowsChars = { "→", "↗", "↑", "↖", "←", "↙", "↓", "↘" };

    public static double GetRadius(double x, double y)
    {
        return Math.Sqrt((x * x) + (y * y));
    }

    /// <summary>
    /// Return the polar angle based on target coordinates.
    /// X-axis is used as the reference.
    /// </summary>
    /// <param name="x">X-coordinate of the target.</param>
    /// <param name="y">Y-coordinate of the target.</param>
    /// <returns>Polar angle in radians, 0 &lt;= angle &lt; 2 Pi.</returns>
    public static double GetPolarAngleInRad(double x, double y)
    {
        // To simulate ArcTan of VB the order of the args needs to be changed.
        double angleInRad = Math.Atan2(y, x);
        if (double.IsNaN(angleInRad))
        {
            return angleInRad;
        }

        // Atan2 returns values in (-Pi, Pi]; negative values are shifted into [0, 2 Pi).
        if (angleInRad < 0)
        {
            // To simulate VB Arg 0 <= Phi < 2Pi
            angleInRad += 2 * Math.PI;
        }

        return angleInRad;
    }

    /// <summary>
    /// Picks one of eight arrows, each covering 45 degrees centred on its direction; NaN gives an
    /// empty string.
    /// </summary>
    public static string GetDirectionArrow(double phiInRad)
    {
        if (double.IsNaN(phiInRad))
        {
            return string.Empty;
        }

        // Init desired simplified arrows
        var sectorAngleInRad = Math.PI / 4;
        // Adding half a sector rounds to the nearest arrow. Example: 350 degrees gives index 8,
        // which wraps to 0, the right arrow.
        int directionIndex = (int)((phiInRad + (sectorAngleInRad / 2)) / sectorAngleInRad);
        const int arrowCount = 8; // Only 8 arrows defined
        directionIndex %= arrowCount;
        return ArrowsChars[directionIndex];
    }
}
