namespace Artemis.Common.Drawing.Primitives;

/// <summary>
/// A point with double coordinates. ToString gives one entry of an SVG points list, "x,y" with
/// two decimals and culture independent.
/// </summary>
public readonly struct PointD
{
  public double X { get; }
  public double Y { get; }

  public PointD(double x, double y)
  {
    X = x;
    Y = y;
  }

  public static PointD operator +(PointD left, PointD right)
  {
    return new PointD(left.X + right.X, left.Y + right.Y);
  }

  public static PointD operator -(PointD left, PointD right)
  {
    return new PointD(left.X - right.X, left.Y - right.Y);
  }

  public static PointD operator *(PointD point, double factor)
  {
    return new PointD(point.X * factor, point.Y * factor);
  }

  public static PointD operator /(PointD point, double divisor)
  {
    return new PointD(point.X / divisor, point.Y / divisor);
  }

  public override string ToString()
  {
    return $"{X.ToInvariantF2String()},{Y.ToInvariantF2String()}";
  }
}
