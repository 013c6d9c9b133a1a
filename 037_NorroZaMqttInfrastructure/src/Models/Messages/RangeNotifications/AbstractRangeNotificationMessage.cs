/*
 * Base type for range notification messages. Each subclass fixes its sub-topic through this
 * constructor, exposes its content as MessageValue, and decides in IsEmpty when that content
 * counts as empty.
 */
using JetBrains.Annotations;

namespace NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;

public abstract class AbstractRangeNotificationMessage
{
    protected object _emptyValue;

    public abstract bool IsEmpty();

    [UsedImplicitly]
    public string ActionUrl { get; set; }

    protected AbstractRangeNotificationMessage(string subTopic)
    {
        SubTopic = subTopic;
    }

    public string SubTopic { get; }
    /// <summary>
    /// Unless a subclass overrides it, this getter returns null, because nothing ever assigns it.
    /// </summary>
    public virtual object MessageValue { get; }

}
