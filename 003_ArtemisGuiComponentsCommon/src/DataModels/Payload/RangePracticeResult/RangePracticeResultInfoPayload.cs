/*
 * Ties an optional range identifier to an optional lane result payload; both start null.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.LaneResults;
using System;

namespace Artemis.GuiComponents.Common.DataModels.Payload.RangePracticeResult
{
    public class RangePracticeResultInfoPayload
    {
        public String? RangeId
        {
            get;
            set;
        }

        public LaneResultInfoPayload? LaneResult
        {
            get;
            set;
        }
    }
}
