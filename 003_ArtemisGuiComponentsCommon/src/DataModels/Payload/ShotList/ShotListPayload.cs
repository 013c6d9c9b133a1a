using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ShotList
{
    /// <summary>
    /// Payload for displaying or updating ScoreBoxes, that use the generic desigh mechanics
    /// The generic designer will fill the shot list with n scores, depending on the available space.
    /// Therefore the payload structure is planned for this, that the number of shots and scores might differ.
    /// Certain information will only set once and must not be provided with each shot.
    /// </summary>
    public class ShotListPayload
    {
        /// <summary>
        /// Starts empty, so a payload with no shots still carries captions and alignment.
        /// </summary>
        public List<ShotPayload> Shots { get; set; } = new List<ShotPayload>();
        public bool Sighters { get; set; }

        public string MainColumnCaption { get; set; } = string.Empty;
        public ValueAlignment MainColumnValueAlignment { get; set; } = ValueAlignment.Center;

        public string OptionalColumnCaption { get; set; } = string.Empty;
        public ValueAlignment OptionalColumnValueAlignment { get; set; } = ValueAlignment.Center;

        /// <summary>
        /// False by default, so the optional column stays hidden unless this is set.
        /// </summary>
        public bool ShowOptionalColumn { get; set; }
    }
}
