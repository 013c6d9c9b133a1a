/*
 * Describes a screenshot request: target file name and path, start delay, serial numbers, a
 * sequence count with its own delay, and whether to push the image. The strings and the list
 * default to empty rather than null.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace NorroZa.Mqtt.Infrastructure.Models.Messages;

public class TriggerScreenshotMessage
{
    public string FileName { get; set; } = string.Empty;

    public string FilePath { get; set; } = string.Empty;

    public int DelayInMs { get; set; }

    public List<string> SerialNumbers { get; set; } = new List<string>();

    public int Sequence { get; set; }

    public int SequenceDelayInMs { get; set; }

    public bool PushImageToBroker { get; set; } = false;
}
