/*
 * Describes a range timer: its type, its total duration in milliseconds and its end time as an
 * offset.
 */
using System;

namespace Artemis.GuiComponents.Common.DataModels.Payload.TimerInfo
{
    public class RangeTimerInfoPayload
    {
        public RangeTimerType Type { get; set; }
        public long TotalTimeInMilliseconds { get; set; }
        public DateTimeOffset EndTimeUtc { get; set; }
    }
}
