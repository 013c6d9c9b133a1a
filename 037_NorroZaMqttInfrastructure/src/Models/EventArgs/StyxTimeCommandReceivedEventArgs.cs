/*
 * Event data wrapping one StyxTimeCommand. The type is written with its full namespace because the
 * property, the class and its namespace all share the name StyxTimeCommand.
 */
using System;
using NorroZa.Mqtt.Infrastructure.Models.StyxTimeCommand;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class StyxTimeCommandReceivedEventArgs : System.EventArgs
{
    public StyxTimeCommand.StyxTimeCommand StyxTimeCommand { get; }

    public StyxTimeCommandReceivedEventArgs(Models.StyxTimeCommand.StyxTimeCommand styxTimeCommand)
    {
        StyxTimeCommand = styxTimeCommand;
    }
}
