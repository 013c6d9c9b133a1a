/*
 * Zooms a Viewbox about its center and derives a polyline stroke width from its size.
 */
using System;
using Artemis.Common.Drawing.Primitives;

namespace Artemis.Common.Drawing.Extensions;

public static class ViewboxExtensions
{
  public static Viewbox ZoomCenter(this Viewbox source, double zoomFactor)
  {
    RectangleD rectangle = source.ToRectangleD();
    SizeD centerSize = rectangle.CenterSize();
    SizeD newSize = centerSize * zoomFactor;
    // Shrinking the half-size moves the origin in by the difference; e.g. 0 0 100 100 at factor
    // 0.5: half 50, new half 25, diff 25, result 25 25 50 50.
    SizeD diff = centerSize - newSize;
    PointD offsetPoint = rectangle.Location + diff.ToPointD();
    SizeD resultSize = newSize * 2;
    return new Viewbox(offsetPoint.X, offsetPoint.Y, resultSize.Width, resultSize.Height);
  }

  public static int GetPolylineStrokeWidth(this Viewbox viewbox)
  {
    // Anything under 250 on both sides truncates to 0.
    return (int)Math.Truncate(Math.Max(viewbox.Width, viewbox.Height) / 250);
  }
}
