/*
 * Event data wrapping one RangeIdDescriptor reference. The constructor sets it and stores null
 * without a check.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class RangeIdChangedEventArgs : System.EventArgs
{
    public RangeIdDescriptor RangeIdData { get; }

    public RangeIdChangedEventArgs(RangeIdDescriptor rangeIdData)
    {
        RangeIdData = rangeIdData;
    }
}
