/*
 * One shot row: its number, its direction, values for the main and optional columns, a list of
 * score strings and flags for miss, frame hit, overtime, manual creation and ricochet.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ShotList
{
    public class ShotPayload
    {
        public string ShotNumber { get; set; } = string.Empty;
        public string ShotDirection { get; set; } = string.Empty;
        public string MainColumnValue { get; set; } = string.Empty;
        public string OptionalColumnValue { get; set; } = string.Empty;
        public bool Miss { get; set; }
        public List<string> Scores { get; set; } = new List<string>();
        public bool FrameHit { get; set; }
        public bool OverTime { get; set; }
        public bool ManualCreated { get; set; }
        public bool Ricochet { get; set; }
    }
}
