/*
 * Event data wrapping a TriggerScreenshotMessage. The setter is private, so the reference is fixed
 * after construction, while the message's own properties stay mutable.
 */
using System;
using NorroZa.Mqtt.Infrastructure.Models.Messages;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class TriggerScreenshotReceivedEventArgs : System.EventArgs
{
    public TriggerScreenshotMessage TriggerScreenshotMessage { get; private set; }

    public TriggerScreenshotReceivedEventArgs(TriggerScreenshotMessage triggerScreenshotMessage)
    {
        TriggerScreenshotMessage = triggerScreenshotMessage;
    }
}
