using System;
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels;
using Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture;

namespace Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture
{
    public class TargetPictureDrawingPayload
    {
        /// <summary>
        /// null! only silences the nullable warning; the list is null until assigned.
        /// </summary>
        public List<TargetDrawingPayload> TargetsDrawing { get; set; } = null!;
    }

    /// <summary>
    /// Lane counts from 0, unlike the 1-based LaneNumber in TargetPictureDrawingParameters.
    /// LastShotId is Guid.Empty until set, and Shots and InfoLayerContributors may be null.
    /// </summary>
    public class TargetDrawingPayload
    {
        public bool IsSighting { get; set; }

        /// <summary>
        /// The target's target.
        /// </summary>
        public string? TargetSvg { get; set; }
        /// <summary>
        /// The target ident
        /// </summary>
        public int TargetIdent { get; set; }
        /// <summary>
        /// The lane of the target.
        /// which starts from 0.
        /// </summary>
        public int Lane { get; set; }
        /// <summary>
        /// List of the shots in the current list.
        /// </summary>
        public List<ShotViewData>? Shots { get; set; }
        /// <summary>
        /// The id of the last shot.
        /// </summary>
        public Guid LastShotId { get; set; }
        /// <summary>
        /// List of info layer visualizers.
        /// The client must create its InfoLayerContributors using this information.
        /// </summary>
        public List<InfoLayerContributorMetaData>? InfoLayerContributors { get; set; }
    }
}
