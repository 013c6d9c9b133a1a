/*
 * Event data carrying one environment as a plain string. The constructor sets it, it is not
 * validated, and it cannot change afterwards.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class SCloudInteractionChangedEventArgs : System.EventArgs
{
    public string SCloudEnvironment { get; }

    public SCloudInteractionChangedEventArgs(string sCloudEnvironment)
    {
        SCloudEnvironment = sCloudEnvironment;
    }
}
