/*
 * Notification on range/notification/rangeupdate/updateavailable whose value is a boolean flag.
 * IsEmpty is true whenever the flag is false, so the default filtering in GetMessages keeps it
 * only when an update is flagged.
 */
namespace NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;


public class RangeUpdateAvailableMessage : AbstractRangeNotificationMessage, IRangeNotificationMessage
{
    /// <summary>
    /// Satisfies the new() constraint, with no update flagged and an empty action URL.
    /// </summary>
    public RangeUpdateAvailableMessage() : this(false, "")
    {
    }

    public RangeUpdateAvailableMessage(bool updateAvailable, string actionUrl = "")
        : base("range/notification/rangeupdate/updateavailable")
    {
        UpdateAvailable = updateAvailable;
        ActionUrl = actionUrl;
    }

    public bool UpdateAvailable { get; set; }

    public override object MessageValue =>
        UpdateAvailable;

    public override bool IsEmpty()
    {
        return !UpdateAvailable;
    }
}
