/*
 * Event data carrying a time zone as an unvalidated string that is read-only after construction.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class TimezoneChangedEventArgs : System.EventArgs
{
    public string Timezone { get; }

    public TimezoneChangedEventArgs(string timezone)
    {
        Timezone = timezone;
    }
}
