namespace Artemis.Common.Drawing.Primitives;

public readonly struct SizeD
{
  public double Width { get; }
  public double Height { get; }

  public SizeD(double width, double height)
  {
    Width = width;
    Height = height;
  }

  public static SizeD operator -(SizeD left, SizeD right)
  {
    return new SizeD(left.Width - right.Width, left.Height - right.Height);
  }

  public static SizeD operator *(SizeD size, double factor)
  {
    return new SizeD(size.Width * factor, size.Height * factor);
  }

  /// <summary>
  /// Width becomes X and height becomes Y, so a size can offset a point.
  /// </summary>
  public PointD ToPointD()
  {
    return new PointD(Width, Height);
  }
}
