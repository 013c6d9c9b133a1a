/*
 * Inputs for drawing a target picture: per-target view data, a sighting flag, the lane number and
 * the last shot.
 */
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels;

namespace Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture
{
    public class TargetPictureDrawingParameters
    {
        public List<TargetViewData>? TargetsViewData { get; set; }

        public bool IsSighting { get; set; }
        /// <summary>
        /// This index starts from 1, not 0
        /// </summary>
        public int LaneNumber { get; set; }
        public ShotViewData? LastShot { get; set; }
    }
}
