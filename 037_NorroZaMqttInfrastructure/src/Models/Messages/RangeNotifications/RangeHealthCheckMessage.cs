/*
 * Health-check notification on range/notification/healthcheck whose value is a warning count.
 * IsEmpty is true only for exactly zero, so a negative count counts as non-empty.
 */
using JetBrains.Annotations;

namespace NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;

[UsedImplicitly]
public class RangeHealthCheckMessage : AbstractRangeNotificationMessage, IRangeNotificationMessage
{
    /// <summary>
    /// Having no parameterless constructor, this type cannot meet the new() constraint of the
    /// generic GetLastMessage. It can be read back only through the sub-topic string overload.
    /// </summary>
    public RangeHealthCheckMessage(int warningCount, string actionUrl)
        : base("range/notification/healthcheck")
    {
        WarningCount = warningCount;
        ActionUrl = actionUrl;
    }

    public int WarningCount { get; set; }

    public override object MessageValue =>
        WarningCount;

    public override bool IsEmpty()
    {
        return WarningCount == 0;
    }
}
