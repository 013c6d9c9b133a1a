/*
 * Notification on range/notification/rangeopenclosedstatus whose value is a status string. A null,
 * empty or whitespace-only status makes IsEmpty true.
 */
namespace NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;


public class RangeOpenClosedStatusMessage : AbstractRangeNotificationMessage, IRangeNotificationMessage
{
    /// <summary>
    /// The parameterless form satisfies the new() constraint. This lets the generic GetLastMessage
    /// create a throwaway instance just to read its sub-topic.
    /// </summary>
    public RangeOpenClosedStatusMessage() : this(string.Empty)
    {
    }

    public RangeOpenClosedStatusMessage(string status)
        : base("range/notification/rangeopenclosedstatus")
    {
        RangeOpenClosedStatus = status;
    }
    public string RangeOpenClosedStatus { get; set; }
    public override object MessageValue =>
        RangeOpenClosedStatus;

    public override bool IsEmpty()
    {
        return string.IsNullOrWhiteSpace(RangeOpenClosedStatus);
    }
}
