/*
 * Pairs the target's outermost radius in millimeters with its viewBox; TargetInfoProvider builds
 * it.
 */
using Artemis.Common.Drawing.Primitives;

namespace Artemis.Common.Extensions.TargetPicture
{
  public struct TargetInfo
  {
    public double MaxDistanceFromCenterInMillimeters { get; }
    public Viewbox ViewBox { get; }

    public TargetInfo(double maxDistanceFromCenterInMillimeters, Viewbox viewbox)
    {
      MaxDistanceFromCenterInMillimeters = maxDistanceFromCenterInMillimeters;
      ViewBox = viewbox;
    }
  }
}
