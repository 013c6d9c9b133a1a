/*
 * Event data carrying one Serilog LogEventLevel, set once in the constructor. UsedImplicitly tells
 * JetBrains analyzers that the getter is read by code they cannot see.
 */
using System;
using JetBrains.Annotations;
using Serilog.Events;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class StyxLoggingLevelChangedEventArgs : System.EventArgs
{
    [UsedImplicitly]
    public LogEventLevel RangeLogLevel { get; }

    public StyxLoggingLevelChangedEventArgs(LogEventLevel rangeLogLevel)
    {
        RangeLogLevel = rangeLogLevel;
    }
}
