/*
 * Mutable open/closed flag with two helpers: one returns an independent copy, and one overwrites
 * the flag in place from another instance.
 */
using JetBrains.Annotations;

namespace NorroZa.Mqtt.Infrastructure.Models;

[UsedImplicitly]
public class RangeStatus
{
    public bool IsRangeClosed { get; set; }

    /// <summary>
    /// Returns a new instance, so a caller can hand out a snapshot that later UpdateInstance calls
    /// do not touch.
    /// </summary>
    public RangeStatus DeepClone()
    {
        return new RangeStatus
        {
            IsRangeClosed = IsRangeClosed,
        };
    }

    public void UpdateInstance(RangeStatus rangeStatus)
    {
        // Passing null changes nothing, so the current flag is kept.
        if (rangeStatus == null)
        {
            return;
        }

        IsRangeClosed = rangeStatus.IsRangeClosed;
    }
}
