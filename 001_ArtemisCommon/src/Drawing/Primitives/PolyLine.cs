/*
 * Holds a point list with a stroke color as a hex string, built from a Color or taken as given.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Artemis.Common.Drawing.Primitives;

public class Polyline
{
  public List<PointD> Points { get; }

  public string HexColor { get; }

  public Polyline(List<PointD> points, Color color)
  {
    Points = points;
    // Alpha is dropped; e.g. R 255, G 128, B 0 gives #FF8000.
    HexColor = "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
  }

  public Polyline(List<PointD> points, string hexColor)
  {
    Points = points;
    HexColor = hexColor;
  }
}
