/*
 * Event data pairing the new UTC time with the size of the jump. The time is read-only, but Jump
 * has a public setter, so any handler can change it.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class TimeJumpDetectedEventArgs : System.EventArgs
{
    public DateTime NewDateTimeUtc { get; }

    public TimeSpan Jump { get; set; }

    public TimeJumpDetectedEventArgs(DateTime newDateTimeUtc, TimeSpan jump)
    {
        NewDateTimeUtc = newDateTimeUtc;
        Jump = jump;
    }
}
