using System;
using System.Collections.Generic;

using Artemis.Common.Drawing.Primitives;
using Artemis.Common.Interfaces.Shot;
using Artemis.GuiComponents.Common.DataModels;
using Artemis.GuiComponents.Common.InfoLayerContributor;
using Artemis.GuiComponents.Utils;

namespace Artemis.GuiComponents.Common.Interfaces.TargetPicture;

public interface ITargetPictureComponent
{
    /// <summary>
    /// Sighter state; also set through the optional isSighters argument of SetTarget.
    /// </summary>
    public bool IsSighters { get; set; }

    /// <summary>
    ///     Draws the target.
    /// </summary>
    /// <param name="svgData"></param>
    /// <param name="isSighters"></param>
    void SetTarget(string svgData, bool isSighters = false);

    /// <summary>
    ///     draw all the shots on the target
    /// </summary>
    /// <param name="shots"></param>
    /// <param name="lastShotGuid"></param>
    void SetShots(IList<ITargetPictureShot> shots, Guid lastShotGuid);

    /// <summary>
    ///     draw all the shots on the target
    /// </summary>
    /// <param name="shots"></param>
    /// <param name="lastShotGuids"></param>
    void SetShots(IList<ITargetPictureShot> shots, List<Guid> lastShotGuids);

    /// <summary>
    /// Contributors supply content drawn into the info layer.
    /// </summary>
    void SetInfoLayerContributors(IList<IInfoLayerContributor> infoLayerContributors);

    /// <summary>
    ///     hide the shots
    /// </summary>
    void HideShots();

    /// <summary>
    ///     clear the shots
    /// </summary>
    void ClearShots();

    /// <summary>
    ///     clear the most resent shots.
    /// </summary>
    void PrepareForNextShot();

    /// <summary>
    /// Renders the whole component to a single SVG string using the given drawing options.
    /// </summary>
    string GetComponentSvg(DrawingOptions drawingOptions);

    /// <summary>
    /// Draws aiming lines as given; TransformAimingLines applies the component's coordinate
    /// transform first.
    /// </summary>
    void DrawAimingLines(List<Polyline> polylines);

    void TransformAimingLines(List<Polyline> polylines);

    string GetTargetLayer();

    List<string> GetSvgLayers();

    /// <summary>
    /// Merged variants combine layers into one SVG; the filtered form includes only the listed
    /// layers.
    /// </summary>
    string GetMergedComponentLayers();

    string GetMergedComponentLayersFiltered(List<TargetPictureLayer> layersToInclude);

    /// <summary>
    /// Same merge but with coordinates made absolute rather than relative to the target.
    /// </summary>
    string GetMergedComponentLayersAbsoluteCoordinates();

    /// <summary>
    ///     hide the aiming lines
    /// </summary>
    void HideAimingLines();
}
