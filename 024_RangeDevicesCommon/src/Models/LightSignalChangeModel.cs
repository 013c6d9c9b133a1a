/*
 * Records a light signal state and when it took effect; the time stays DateTimeOffset.MinValue
 * until it is set.
 */
using System;

namespace RangeDevices.Common.Models;

public class LightSignalChangeModel
{
    public enum LightSignalStateEnum
    {
        Off,
        Red,
        Green,
        IgnoredAfterLastShot,
    }
    
    public LightSignalStateEnum State { get; set; }
    
    public DateTimeOffset TimeOfChange { get; set; } = DateTimeOffset.MinValue;
}
