/*
 * Compares two collections of range notification messages and reports the differences as events on
 * a Subject. Two messages count as the same logical element when they have the same runtime type.
 * Such a pair counts as changed when their MessageValue differs. Inserts, removals and updates are
 * pushed to Subject as UpdateMessageArgs. The lambdas are fixed in the constructor, every
 * overridden setter throws NotSupportedException, and Subject must be set and not disposed before
 * the base class checks its lambdas.
 */
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Telvedor.Common.UpdateMessage;
using Telvedor.Services.CollectionComparison;
using NorroZa.Mqtt.Infrastructure.Models.Messages.RangeNotifications;

namespace NorroZa.Mqtt.Infrastructure.Services
{
    public class RangeNotificationCollectionComparer : ActiveCollectionComparer<IRangeNotificationMessage>,
        IRangeNotificationCollectionComparer
    {
        /// <summary>
        /// Two nulls compare equal because both sides yield a null type; a null against a message
        /// does not.
        /// </summary>
        private readonly Func<IRangeNotificationMessage, IRangeNotificationMessage, bool>
            _elementEqualityComparer
                = (x, y) => x?.GetType() == y?.GetType();

        private readonly Func<IRangeNotificationMessage, IRangeNotificationMessage, bool> _elementChangedDetector;
        private readonly Func<IRangeNotificationMessage, Task> _deleteAction;
        private readonly Func<IRangeNotificationMessage, Task> _insertAction;
        private readonly Func<IRangeNotificationMessage, IRangeNotificationMessage, Task> _updateAction;

        public RangeNotificationCollectionComparer()
        {
            _elementChangedDetector
                = (x, y) =>
                {
                    // Rejects pairs of different types, since an update only makes sense between
                    // two messages that count as the same element.
                    if (!_elementEqualityComparer(x, y)) throw new ArgumentException("Can only compare changes to one single logical element");
                    // Example: two RangeHealthCheckMessage instances with equal MessageValue give
                    // false (unchanged), and with differing values give true. The static Equals is
                    // used, so a null MessageValue on either side does not throw.
                    return !Equals(x.MessageValue, y.MessageValue);
                };

            // A null message counts as empty.
            _elementIsEmptyPredicate = message => message?.IsEmpty() ?? true;
                
            // These lambdas are async but await nothing, so they push to Subject synchronously and
            // return a completed task.
            _deleteAction = async item =>
            {
                Subject.OnNext(UpdateMessageArgs.CreateNew(item, UpdateMessageType.Remove));
            };
            _insertAction = async item =>
            {
                Subject.OnNext(UpdateMessageArgs.CreateNew(item, UpdateMessageType.Insert));
            };

            _updateAction = async (oldItem, newItem) =>
            {
                // Only the new item is published; the old item is not part of the update event.
                Subject.OnNext(UpdateMessageArgs.CreateNew(newItem, UpdateMessageType.Update));

            };
        }

        public Subject<UpdateMessageArgs<IRangeNotificationMessage>>? Subject { get; set; }


        public override Func<IRangeNotificationMessage, Task> DeleteAction
        {
            get => _deleteAction;
            set => NotSupported();
        }

        public override Func<IRangeNotificationMessage, IRangeNotificationMessage, bool> ElementChangedDetector
        {
            get => _elementChangedDetector;
            set => NotSupported();
        }

        public override Func<IRangeNotificationMessage, IRangeNotificationMessage, bool> ElementEqualityComparer
        {
            get => _elementEqualityComparer;
            set => NotSupported();
        }

        public override Func<IRangeNotificationMessage, Task> InsertAction
        {
            get => _insertAction;

            set => NotSupported();
        }

        public override Func<IRangeNotificationMessage, IRangeNotificationMessage, Task> UpdateAction
        {
            get => _updateAction;

            set => NotSupported();
        }

        public override bool Sortable
        {
            // Sorting is fixed off and cannot be switched on, because the setter throws.
            get => false;
            set => NotSupported();
        }

        protected override void EnsureRequiredLambdaFunctions()
        {
            // These checks run before the base checks, so a missing or disposed Subject is
            // reported ahead of anything the base would find.
            if (Subject == null) throw new ArgumentNullException(nameof(Subject));
            if (Subject!.IsDisposed) throw new ArgumentException("The Subject has been disposed");
            base.EnsureRequiredLambdaFunctions();
        }

        private void NotSupported()
        {
            throw new NotSupportedException(
                $"This property is readonly in the derived class {nameof(RangeNotificationCollectionComparer)}");
        }
    }
}
