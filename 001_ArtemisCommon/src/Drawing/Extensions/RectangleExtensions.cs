/*
 * Derives geometry from a RectangleD: its center, half its size, its shorter side, and the uniform
 * scale that fits one rectangle into another.
 */
using System;
using Artemis.Common.Drawing.Primitives;

namespace Artemis.Common.Drawing.Extensions;

public static class RectangleExtensions
{
  public static PointD Center(this RectangleD rectangle)
  {
    return new PointD((rectangle.Left) + (rectangle.Width / 2), (rectangle.Top) + (rectangle.Height / 2));
  }

  public static SizeD CenterSize(this RectangleD rectangle)
  {
    return new SizeD((rectangle.Width) / 2, (rectangle.Height) / 2);
  }

  public static double GetShortestSide(this RectangleD rectangle)
  {
    return (rectangle.Size.Width < rectangle.Size.Height) ? rectangle.Size.Width : rectangle.Size.Height;
  }

  public static double TransformFactor(this RectangleD source, RectangleD destination)
  {
    // The smaller ratio is taken so both sides fit; e.g. source 200x100 into 400x100 gives min(2,
    // 1) = 1.
    return Math.Min(destination.Width / source.Width, destination.Height / source.Height);
  }
}
