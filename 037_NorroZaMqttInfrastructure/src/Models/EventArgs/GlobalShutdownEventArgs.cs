/*
 * Event data holding a read-only count of seconds set by the constructor. The value is not
 * range-checked, so zero or a negative count passes through unchanged.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class GlobalShutdownEventArgs : System.EventArgs
{

    public int ShutdownRemainingSeconds { get; }

    public GlobalShutdownEventArgs(int shutdownRemainingSeconds)
    {
        ShutdownRemainingSeconds = shutdownRemainingSeconds;
    }
}
