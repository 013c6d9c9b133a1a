namespace Artemis.Common.Drawing.Primitives;

/// <summary>
/// A rectangle given by its top-left corner and its size, in double units.
/// </summary>
public readonly struct RectangleD
{
  public double Left { get; }
  public double Top { get; }
  public double Width { get; }
  public double Height { get; }

  public RectangleD(double left, double top, double width, double height)
  {
    Left = left;
    Top = top;
    Width = width;
    Height = height;
  }

  public PointD Location => new PointD(Left, Top);

  public SizeD Size => new SizeD(Width, Height);
}
