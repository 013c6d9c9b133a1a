/*
 * Specializes the active collection comparer for range notifications and adds a settable Rx
 * Subject, which can both push update messages and be observed.
 */
using System.Reactive.Subjects;
using Telvedor.Common.UpdateMessage;
using Telvedor.Services.CollectionComparison;
using NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;

namespace NorroZa.Mqtt.Infrastructure.Services;

public interface IRangeNotificationCollectionComparer : IActiveCollectionComparer<IRangeNotificationMessage>
{
    Subject<UpdateMessageArgs<IRangeNotificationMessage>> Subject { get; set; }
}
