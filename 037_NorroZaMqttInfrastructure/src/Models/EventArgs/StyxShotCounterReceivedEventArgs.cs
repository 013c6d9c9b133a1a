/*
 * Event data wrapping one CountedShotMessage. The reference is stored as given and exposed
 * read-only, and null is not rejected.
 */
using System;
using NorroZa.Mqtt.Infrastructure.Models.ShotStatistic;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class StyxShotCounterReceivedEventArgs : System.EventArgs
{
    public CountedShotMessage ShotMessage { get; }

    public StyxShotCounterReceivedEventArgs(CountedShotMessage shotMessage)
    {
        ShotMessage = shotMessage;
    }
}
