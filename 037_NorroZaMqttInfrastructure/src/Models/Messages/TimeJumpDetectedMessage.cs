/*
 * Same fields as TimeJumpDetectedEventArgs, but both are settable. The empty constructor lets
 * deserializers build it.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Models.Messages;

public class TimeJumpDetectedMessage
{
    public DateTime NewDateTimeUtc { get; set; }

    public TimeSpan Jump { get; set; }

    public TimeJumpDetectedMessage(DateTime newDateTimeUtc, TimeSpan jump)
    {
        NewDateTimeUtc = newDateTimeUtc;
        Jump = jump;
    }

    public TimeJumpDetectedMessage()
    {
    }
}
