/*
 * Extensions on PointD: mirroring a point across the X axis by negating Y, and joining a point
 * sequence into one space-separated string.
 */
using System.Collections.Generic;
using System.Linq;
using Artemis.Common.Drawing.Primitives;

namespace Artemis.Common.Drawing.Extensions
{
  public static class PointExtensions
  {
    public static PointD FlipY(this PointD point)
    {
      return new PointD(point.X, point.Y * (-1));
    }

    public static string? ConvertToString(this IEnumerable<PointD>? points)
    {
      // Null or empty input gives an empty string rather than null.
      if (points == null || !points.Any())
      {
        return string.Empty;
      }

      return string.Join(" ", points.Select(p => p.ToString()));
    }
  }
}
