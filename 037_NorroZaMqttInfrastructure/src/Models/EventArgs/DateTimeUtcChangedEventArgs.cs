/*
 * Event data holding one DateTime. The constructor sets it, and it is read-only after that. Its
 * Kind is never checked.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class DateTimeUtcChangedEventArgs : System.EventArgs
{
    public DateTime DateTimeUtc { get; }

    public DateTimeUtcChangedEventArgs(DateTime dateTimeUtc)
    {
        DateTimeUtc = dateTimeUtc;
    }
}
