/*
 * Describes the shots for a score box, with a main caption, optional score captions, their count
 * and an optional column index.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ShotList
{
    public class ShotsPayloadDescriptor
    {
        /// <summary>
        /// The null! suppresses the nullable warning only, so the list stays null until it is
        /// assigned.
        /// </summary>
        public List<ShotPayload> Shots { get; set; } = null!;
        public string? MainCaption { get; set; }
        public int OptionalScoresCount { get; set; }
        public List<string>? OptionalCaptions { get; set; }
        public int OptionalColumnIndex { get; set; }
    }
}
