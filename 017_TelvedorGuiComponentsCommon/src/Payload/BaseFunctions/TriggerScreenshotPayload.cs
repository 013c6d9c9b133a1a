/*
 * Describes a screenshot request: a folder and file name, a delay in milliseconds, a sequence
 * value with its own delay, and a flag for pushing the image to the broker.
 */
using System.IO;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class TriggerScreenshotPayload
{
    public string FilePath { get; set; } = string.Empty;

    /// <summary>
    /// FullFilePath is recomputed by Path.Combine on each read. With FilePath "shots" and FileName
    /// "a.png" it gives "shots" plus the platform separator plus "a.png", and an empty FilePath
    /// gives just the file name.
    /// </summary>
    public string FileName { get; set; } = string.Empty;

    /// <summary>
    /// FilePath + Filename
    /// </summary>
    public string FullFilePath => Path.Combine(FilePath, FileName);

    public int DelayInMs { get; set; }

    public int Sequence { get; set; }

    public int SequenceDelayInMs { get; set; }

    /// <summary>
    /// Push image to broker
    /// </summary>
    public bool PushImageToBroker { get; set; }
}
