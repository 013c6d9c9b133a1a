/*
 * Bundles a lane count with a list of LaneDataPayload entries, each pairing a device index with
 * its layers.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane.View {
    public class MultiLaneCompleteDataPayload {
        /// <summary>
        /// Stored apart from the list's length, and nothing here keeps the two equal.
        /// </summary>
        public int NumberOfLanes { get; set; }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<LaneDataPayload> LaneDataPayloads { get; set; }
    }
}
