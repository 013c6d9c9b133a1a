/*
 * Contract for a queue that runs an async ProcessAction over items of an equatable type T. Items
 * are added singly or in bulk, and processing starts only when StartProcessingQueue is called,
 * which can wait for completion and take a cancellation source. Events report each item's start
 * and completion, discarded cancelled items, processing start and end, and errors. Optional
 * cancelled, completed and error lists keep a history that callers can view, dequeue oldest first
 * or clear; errored items can also be requeued.
 */
using System.Diagnostics.CodeAnalysis;

namespace Telvedor.Services.DynamicAsyncProcessingQueue
{
    public interface IDynamicAsyncProcessingQueue<T>
        where T : IEquatable<T>
    {
        event EventHandler<T>? ItemStarted;
        event EventHandler<T>? ItemCompleted;
        event EventHandler<T>? CancelledItemDiscarded;
        event EventHandler<T>? ProcessingStarted;
        event EventHandler<T>? ProcessingCompleted;
        /// <summary>
        /// Error carries the failing item together with its exception.
        /// </summary>
        event EventHandler<(T, Exception e)>? Error;

        bool MaintainCancelledList { get; set; }
        void ClearCancelledList();
        IList<T> ViewCancelledList();
        T DequeueOldestCancelledItem();

        bool MaintainCompletedList { get; set; }
        void ClearCompletedList();
        IList<T> ViewCompletedList();
        T DequeueOldestCompletedItem();

        bool MaintainErrorList { get; set; }
        void ClearErrorList();
        IList<(T, Exception)> ViewErrorList();
        (T, Exception) DequeueOldestError();
        void RequeueErroredItem(T item);

        Func<T, Task> ProcessAction { get; set; }

        int ItemsRemaining { get; }
        bool CurrentlyProcessing { get; }

        bool AddToQueue(T item);
        void AddToQueue(IEnumerable<T> items);

        Task<bool> StartProcessingQueue(
            bool waitForCompletion = false,
            CancellationTokenSource? tokenSource = null,
            int taskWaitDelayMilliseconds = 1_000);

        Task<bool> CancelItem(T item);
        Task CancelAllItems();

        T GetCurrentlyProcessingItem();
        IList<T> GetQueuedItems();
    }
}
