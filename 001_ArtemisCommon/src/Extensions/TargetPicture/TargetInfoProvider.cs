/*
 * Reads target data from an SVG document: the largest ellipse radius, divided by the millimeter
 * coordinate factor, and the root viewBox attribute. The string overload parses the markup with
 * AngleSharp's XmlParser and passes the result to the document overload.
 */
using AngleSharp.Xml.Dom;
using AngleSharp.Xml.Parser;
using System;
using System.Linq;
using Artemis.Common.Drawing.Primitives;

namespace Artemis.Common.Extensions.TargetPicture
{
  public class TargetInfoProvider
  {
    public static TargetInfo GetTargetInfo(IXmlDocument document)
    {
      // With no ellipse the radius is 0, so the distance comes out 0.
      double maxDistanceFromCenterInMillimeters = TargetPictureDrawingExtensions.GetOutermostEllipseRadius(document) /
                                                  TargetPictureCoordinateTransformations.CoordinateFactor(TargetPictureCoordinateTransformations.CoordinateFormat.Millimeters);

      string viewBoxAttributeValue = document.DocumentElement.GetAttribute("viewBox");
      // Values containing a comma are split on commas, otherwise on single spaces; e.g. "0 0 500
      // 500" gives four items, while a doubled space gives an empty fifth item and fails the count
      // check.
      Viewbox viewbox = Viewbox.CreateFromAttribute(viewBoxAttributeValue.Contains(",") ? viewBoxAttributeValue.Split(',') : viewBoxAttributeValue.Split(' '));
      return new TargetInfo(maxDistanceFromCenterInMillimeters, viewbox);
    }

    public static TargetInfo GetTargetInfo(string targetSvgDocument)
    {
      IXmlDocument doc = new XmlParser().ParseDocument(targetSvgDocument);
      return GetTargetInfo(doc);
    }
  }
}
