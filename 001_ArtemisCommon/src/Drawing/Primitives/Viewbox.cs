/*
 * Immutable SVG viewBox values: offset and size, convertible to RectangleD and written as four
 * space-separated numbers through ToInvariantF2String. CreateFromAttribute takes the attribute
 * already split into strings, checks for null, for an empty list and for a count other than four,
 * then trims and parses each item in order: x offset, y offset, width, height.
 */
using System;
using System.Collections.Generic;

namespace Artemis.Common.Drawing.Primitives;

public struct Viewbox
{
  public double XOffset { get; }
  public double YOffset { get; }
  public double Width { get; }
  public double Height { get; }

  public Viewbox(double xOffset, double yOffset, double width, double height)
  {
    XOffset = xOffset;
    YOffset = yOffset;
    Width = width;
    Height = height;
  }

  public static explicit operator RectangleD(Viewbox viewbox)
  {
    // Offsets become the rectangle's position; width and height carry over unchanged.
    return new RectangleD(viewbox.XOffset, viewbox.YOffset, viewbox.Width, viewbox.Height);
  }
  public RectangleD ToRectangleD()
  {
    return (RectangleD)this;
  }

  public override string ToString()
  {
    return $"{XOffset.ToInvariantF2String()} {YOffset.ToInvariantF2String()} {Width.ToInvariantF2String()} {Height.ToInvariantF2String()}";
  }

  public static Viewbox CreateFromAttribute(IReadOnlyList<string> viewBoxAttributesStr)
  {
    if (viewBoxAttributesStr == null)
    {
      throw new ArgumentNullException(nameof(viewBoxAttributesStr));
    }
    // The empty check runs before the count check so an empty list gets its own message.
    if (viewBoxAttributesStr.Count == 0)
    {
      throw new ArgumentException("Value cannot be an empty collection.", nameof(viewBoxAttributesStr));
    }
    if (viewBoxAttributesStr.Count != 4)
    {
      throw new ArgumentException("Viewbox attributes should contain only four items.", nameof(viewBoxAttributesStr));
    }
    // Trimming lets pieces from a comma split such as "0, 0, 100, 100" still parse despite their
    // leading spaces.
    double xOffset = viewBoxAttributesStr[0].Trim().ParseDoubleInvariant();
    double yOffset = viewBoxAttributesStr[1].Trim().ParseDoubleInvariant();
    double width = viewBoxAttributesStr[2].Trim().ParseDoubleInvariant();
    double height = viewBoxAttributesStr[3].Trim().ParseDoubleInvariant();
    return new Viewbox(xOffset, yOffset, width, height);
  }
}
