/*
 * Builds SVG elements for a target picture: each shot as a group holding a circle or a cross with
 * an optional number label, plus aiming polylines; it also reads the largest ellipse radius in a
 * document. Positions go through TargetPictureCoordinateTransformations with the given viewbox
 * before any coordinates are written. The drawing methods only create elements with the given
 * document and return them, leaving insertion into the tree to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AngleSharp.Dom;
using AngleSharp.Xml.Dom;
using Artemis.Common.Drawing.Extensions;
using Artemis.Common.Drawing.Primitives;

namespace Artemis.Common.Extensions.TargetPicture;

public static class TargetPictureDrawingExtensions
{
  /// <summary>
  /// Position and caliber are both given in meters; the radius is half the caliber times the meter
  /// coordinate factor.
  /// </summary>
  public static IElement DrawShotAsCircle(IXmlDocument document, Viewbox viewbox, (double x, double y) position,
    double caliberInM, int shotNumber, TargetPictureShotConfig shotConfig, double opacity,
    bool drawShotNumber = true)
  {
    (double x, double y) = position;
    PointD coordsPx = TargetPictureCoordinateTransformations.TransformPoint(viewbox, new PointD(x, y), TargetPictureCoordinateTransformations.CoordinateFormat.Meters);
    double xPoint = coordsPx.X;
    double yPoint = coordsPx.Y;

    double radius = caliberInM / 2 * TargetPictureCoordinateTransformations.CoordinateFactor(TargetPictureCoordinateTransformations.CoordinateFormat.Meters);

    // Group id shot-{n} and text id shot-text-{n} follow the shot number, so equal shot numbers
    // give equal ids.
    IElement svgNode = document.CreateElement(NamespaceNames.SvgUri, "g");
    svgNode.Id = $"shot-{shotNumber}";
    IElement circle = document.CreateElement(NamespaceNames.SvgUri, "circle");
    circle.SetAttribute("cx", xPoint.ToInvariantF2String());
    circle.SetAttribute("cy", yPoint.ToInvariantF2String());
    circle.SetAttribute("r", radius.ToInvariantF2String());
    circle.SetAttribute("stroke", shotConfig.BorderColor);
    circle.SetAttribute("stroke-width", shotConfig.BorderWidth.ToInvariantF2String());
    circle.SetAttribute("fill", shotConfig.FillColor);
    // Opacity applies only to the fill; the border stroke is not faded.
    circle.SetAttribute("fill-opacity", opacity.ToInvariantF2String());

    svgNode.AppendChild(circle);

    // The label sits at the circle center with font size equal to the radius; since SVG text y is
    // the baseline, the translate down by a third of the radius moves the digits toward the
    // vertical middle.
    if (drawShotNumber)
    {
      IElement text = document.CreateElement(NamespaceNames.SvgUri, "text");
      text.Id = $"shot-text-{shotNumber}";
      text.SetAttribute("x", xPoint.ToInvariantF2String());
      text.SetAttribute("y", yPoint.ToInvariantF2String());
      text.SetAttribute("opacity", "1");
      text.SetAttribute("font-size", radius.ToInvariantF1String());
      text.SetAttribute("font-family", "Arial");
      text.SetAttribute("fill", "rgb(0,0,0)");
      text.SetAttribute("stroke", "none");
      text.SetAttribute("transform", "translate(0," + (radius / 3).ToInvariantF1String() + ")");
      text.SetAttribute("text-anchor", "middle");
      text.TextContent = $"{shotNumber}";
      svgNode.AppendChild(text);
    }

    return svgNode;
  }

  /// <summary>
  /// The cross size comes from a percentage of viewBoxLength and does not depend on caliber.
  /// </summary>
  public static IElement DrawShotAsCross(IXmlDocument document, Viewbox viewbox, double viewBoxLength, double crossSizeRelativeInPercent,
    (double x, double y) position,
    int shotNumber, TargetPictureShotConfig shotConfig, double opacity, bool drawShotNumber = true)
  {

    // barThickness is a fifth of the cross size; e.g. length 1000 and 10 percent give barThickness 20
    // and barLength 100.
    double barThickness = (viewBoxLength * (crossSizeRelativeInPercent / 5)) / 100;
    double barLength = (viewBoxLength * crossSizeRelativeInPercent) / 100;

    // The outer bars are thicker and longer by 30 percent of barThickness, so a border shows around
    // the inner bars; e.g. 26 by 106 for the numbers above.
    double elementWidth = barLength + barThickness * 0.3;
    double elementHeight = barThickness + barThickness * 0.3;

    IElement svgNode = document.CreateElement(NamespaceNames.SvgUri, "g");
    svgNode.Id = $"shot-{shotNumber}";

    (double x, double y) = position;
    PointD coordsPx = TargetPictureCoordinateTransformations.TransformPoint(viewbox, new PointD(x, y), TargetPictureCoordinateTransformations.CoordinateFormat.Meters);
    IElement r1 = document.CreateElement(NamespaceNames.SvgUri, "rect");
    // Outer horizontal bar, centered on the shot by moving back half its width and height.
    r1.SetAttribute("x", (coordsPx.X - (elementWidth / 2)).ToInvariantF2String());
    r1.SetAttribute("y", (coordsPx.Y - (elementHeight / 2)).ToInvariantF2String());
    r1.SetAttribute("width", elementWidth.ToInvariantF2String());
    r1.SetAttribute("height", elementHeight.ToInvariantF2String());
    r1.SetAttribute("style", "fill:" + shotConfig.BorderColor + ";fill-opacity:" + opacity.ToInvariantF2String());

    // Uses the same dimensions swapped, giving the vertical outer bar.
    IElement r2 = document.CreateElement(NamespaceNames.SvgUri, "rect");
    r2.SetAttribute("x", (coordsPx.X - (elementHeight / 2)).ToInvariantF2String());
    r2.SetAttribute("y", (coordsPx.Y - (elementWidth / 2)).ToInvariantF2String());
    r2.SetAttribute("width", elementHeight.ToInvariantF2String());
    r2.SetAttribute("height", elementWidth.ToInvariantF2String());
    r2.SetAttribute("style", "fill:" + shotConfig.BorderColor + ";fill-opacity:" + opacity.ToInvariantF2String());

    IElement r3 = document.CreateElement(NamespaceNames.SvgUri, "rect");
    // Inner bars use the fill color and the smaller size, so the outer bars show as a border
    // around them.
    r3.SetAttribute("x", (coordsPx.X - (barLength / 2)).ToInvariantF2String());
    r3.SetAttribute("y", (coordsPx.Y - (barThickness / 2)).ToInvariantF2String());
    r3.SetAttribute("width", barLength.ToInvariantF2String());
    r3.SetAttribute("height", barThickness.ToInvariantF2String());
    r3.SetAttribute("style", "fill:" + shotConfig.FillColor + ";fill-opacity:" + opacity.ToInvariantF2String());

    IElement r4 = document.CreateElement(NamespaceNames.SvgUri, "rect");
    r4.SetAttribute("x", (coordsPx.X - (barThickness / 2)).ToInvariantF2String());
    r4.SetAttribute("y", (coordsPx.Y - (barLength / 2)).ToInvariantF2String());
    r4.SetAttribute("width", barThickness.ToInvariantF2String());
    r4.SetAttribute("height", barLength.ToInvariantF2String());
    r4.SetAttribute("style", "fill:" + shotConfig.FillColor + ";fill-opacity:" + opacity.ToInvariantF2String());

    // SVG paints later children over earlier ones, so the inner fill bars must come after the
    // border bars to cover their middle.
    svgNode.AppendChild(r1);
    svgNode.AppendChild(r2);
    svgNode.AppendChild(r3);
    svgNode.AppendChild(r4);

    if (drawShotNumber)
    {
      // Font size is 70 percent of the outer bar length, and shot numbers above 99 widen only the
      // box by 30 percent; e.g. elementWidth 106 gives font 74.2 and box 106, or 137.8 for shot
      // 100.
      double labelWidth = elementWidth;
      double fontSize = labelWidth * 0.7;
      if (shotNumber > 99)
      {
        labelWidth *= 1.3;
      }

      IElement textRect = document.CreateElement(NamespaceNames.SvgUri, "rect");
      // The box starts a quarter of the cross width right of the shot and spans from 1.9 to 0.4
      // font sizes above it, placing the label up and to the right.
      textRect.SetAttribute("x", (coordsPx.X + elementWidth / 4).ToInvariantF2String());
      textRect.SetAttribute("y", (coordsPx.Y - (fontSize * 1.9)).ToInvariantF2String());
      textRect.SetAttribute("width", labelWidth.ToInvariantF2String());
      textRect.SetAttribute("height", (fontSize * 1.5).ToInvariantF2String());
      // The box is drawn at 60 percent of the shot opacity.
      textRect.SetAttribute("style", "fill:" + shotConfig.FillColor + ";fill-opacity:" + (opacity * 0.6).ToInvariantF2String());

      IElement text = document.CreateElement(NamespaceNames.SvgUri, "text");
      text.Id = $"shot-text-{shotNumber}";
      // Text is centered in the box, with its baseline 0.8 font sizes above the shot, inside the
      // box's vertical span.
      text.SetAttribute("x", (coordsPx.X + elementWidth / 4 + labelWidth / 2).ToInvariantF2String());
      text.SetAttribute("y", (coordsPx.Y - (fontSize * 0.8)).ToInvariantF2String());
      text.SetAttribute("opacity", "1");
      text.SetAttribute("font-size", fontSize.ToInvariantF1String());
      text.SetAttribute("font-family", "Arial");
      text.SetAttribute("fill", "rgb(0,0,0)");
      // The white stroke outlines the black digits.
      text.SetAttribute("stroke", "white");
      text.SetAttribute("stroke-width", "2");
      text.SetAttribute("text-anchor", "middle");
      text.TextContent = $"{shotNumber}";

      svgNode.AppendChild(textRect);
      svgNode.AppendChild(text);
    }
    return svgNode;
  }

  /// <summary>
  /// Returns one polyline element per input line, in input order; an empty list gives an empty
  /// result.
  /// </summary>
  public static IEnumerable<IElement> DrawAimingLines(IXmlDocument document, Viewbox viewbox, List<Polyline> polylines,
    TargetPictureCoordinateTransformations.CoordinateFormat coordinateFormat)
  {
    var aimingLines = new List<IElement>(polylines.Count);
    foreach (Polyline line in polylines)
    {
      IElement polyline = document.CreateElement(NamespaceNames.SvgUri, "polyline");
      // Points are transformed in the given coordinate format and joined by ConvertToString; an
      // empty point list gives an empty points attribute.
      string? points = TargetPictureCoordinateTransformations.TransformPoints(viewbox, line.Points, coordinateFormat).ConvertToString();
      // Stroke width depends only on the viewbox, so every line gets the same one; e.g. a 1000 by
      // 800 viewbox gives 4.
      int strokeWidth = viewbox.GetPolylineStrokeWidth();
      polyline.SetAttribute("points", points ?? "");
      polyline.SetAttribute("stroke", line.HexColor ?? "");
      polyline.SetAttribute("fill", "none");
      polyline.SetAttribute("stroke-width", strokeWidth.ToInvariantString());
      polyline.SetAttribute("stroke-linejoin", "round");
      polyline.SetAttribute("stroke-linecap", "round");
      aimingLines.Add(polyline);
    }
    return aimingLines;
  }

  /// <summary>
  /// Gives the largest rx or ry over the ellipse elements below the root, in document units, or 0
  /// when there are none.
  /// </summary>
  public static double GetOutermostEllipseRadius(IXmlDocument document)
  {
    var ellipses = document.DocumentElement.QuerySelectorAll("ellipse");
    if (!ellipses.Any())
    {
      return 0;
    }

    return ellipses.Max(el =>
    {
      double rx = el.Attributes.GetNamedItem("rx").Value.ParseDoubleInvariant();
      double ry = el.Attributes.GetNamedItem("ry").Value.ParseDoubleInvariant();
      // Each ellipse counts with its larger semi-axis; e.g. rx 40 and ry 50 contributes 50.
      return Math.Max(rx, ry);
    });
  }
}
