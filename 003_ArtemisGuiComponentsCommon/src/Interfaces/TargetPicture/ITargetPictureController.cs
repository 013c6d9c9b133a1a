using System;
using System.Collections.Generic;
using Artemis.Common.Drawing.Primitives;
using Artemis.GuiComponents.Common.DataModels;
using Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture;

namespace Artemis.GuiComponents.Common.Interfaces.TargetPicture;

public interface ITargetPictureController
{
    /// <summary>
    ///     Handler for notifying that new target data is available.
    /// </summary>
    event EventHandler? TargetLayerChanged;

    /// <summary>
    /// Each layer has its own change event so views can redraw only the affected SVG layer.
    /// </summary>
    event EventHandler? HitLayerChanged;

    event EventHandler? InfoLayerChanged;

    event EventHandler? TopAimingLayerChanged;

    event EventHandler? BottomAimingLayerChanged;

    /// <summary>
    /// Carries the raw polylines so views can draw aiming lines without re-parsing SVG.
    /// </summary>
    event EventHandler<IEnumerable<Polyline>>? AimingLinesChanged;

    /// <summary>
    /// Carries the new zoom factor as a double.
    /// </summary>
    event EventHandler<double>? ZoomFactorChanged;

    string TargetLayerSvg { get; }

    string HitLayerSvg { get; }

    string InfoLayerSvg { get; }

    string TopAimingLayerSvg { get; }

    string BottomAimingLayerSvg { get; }

    /// <summary>
    ///     Zoom to the selected zoom level
    /// </summary>
    void Zoom();

    /// <summary>
    ///     Sets the zoom type
    /// </summary>
    /// <param name="zoomType">ZoomTypes</param>
    void SetZoomType(ZoomTypes zoomType);

    /// <summary>
    ///     zooms but only use to single shoot mode
    /// </summary>
    /// <param name="zoomLevel">int</param>
    void SetZoomLevel(int zoomLevel);

    /// <summary>
    ///     Sets the view size of the target picture component
    /// </summary>
    /// <param name="size">ViewSizePayload</param>
    void SetTargetViewSize(ViewSizePayload size);
}
