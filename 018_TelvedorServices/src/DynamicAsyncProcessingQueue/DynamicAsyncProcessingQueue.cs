/*
 * Processes items one at a time, in the order they were queued, through an async ProcessAction. An
 * item stays in _queuedItems while it is processed and is removed in the loop's finally step.
 * Because of this, the loop takes First() as its next item, and duplicates of the running item are
 * refused. State shared between callers and the loop is guarded by _lockObject. DoProcessLoop runs
 * as at most one instance and restarts itself when it ends. Optional cancelled, completed and
 * error lists record outcomes for later inspection, dequeueing or requeueing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Telvedor.Services.DynamicAsyncProcessingQueue
{
	public class DynamicAsyncProcessingQueue<T> : IDynamicAsyncProcessingQueue<T>
		where T : IEquatable<T>
	{
		private readonly List<T> _queuedItems = new List<T>();
		private readonly object _lockObject = new object();
		private T _currentlyProcessingItem;
		/// <summary>
		/// Set when the running item is cancelled; tells the finally step not to remove it again,
		/// which would otherwise remove an equal item added after the cancel.
		/// </summary>
		private bool _currentItemCancelled;
		private List<T> _cancelledList;
		private List<T> _completedList;
		private List<(T, Exception)> _errorList;

		//A variety of events
		public event EventHandler<T> ItemStarted;
		public event EventHandler<T> ItemCompleted;
		public event EventHandler<T> CancelledItemDiscarded;
		public event EventHandler<T> ProcessingStarted;
		public event EventHandler<T> ProcessingCompleted;
		public event EventHandler<(T, Exception)> Error;

		#region Can maintain optional lists for cancelled, completed and error list

		public bool MaintainCancelledList
		{
			get => _cancelledList != null;
			// Setting true keeps any existing list or creates an empty one; setting false discards
			// the list and its contents.
			set => _cancelledList = !value ? null : _cancelledList ?? new List<T>();
		}

		public void ClearCancelledList()
		{
			_cancelledList?.Clear();
		}

		public IList<T> ViewCancelledList()
		{
			// Returns a read-only wrapper over the live list, so later changes show through it; a
			// list that is not kept reads as empty.
			return new ReadOnlyCollection<T>(_cancelledList ?? new List<T>());
		}

		/// <summary>
		/// Removes from the front, so items come out in the order they were recorded; returns
		/// default when the list is off or empty.
		/// </summary>
		public T DequeueOldestCancelledItem()
		{
			if (_cancelledList != null && _cancelledList.Any())
			{
				T cancelledItem = _cancelledList.FirstOrDefault();

				_cancelledList.RemoveAt(0);
				return cancelledItem;
			}

			return default;
		}

		public bool MaintainCompletedList
		{
			get => _completedList != null;
			set => _completedList = !value ? null : _completedList ?? new List<T>();
		}

		public void ClearCompletedList()
		{
			_completedList?.Clear();
		}

		public IList<T> ViewCompletedList()
		{
			return new ReadOnlyCollection<T>(_completedList ?? new List<T>());
		}

		public T DequeueOldestCompletedItem()
		{
			if (_completedList != null && _completedList.Any())
			{
				T completedItem = _completedList.FirstOrDefault();

				_completedList.RemoveAt(0);
				return completedItem;
			}

			return default;
		}

		public bool MaintainErrorList
		{
			get => _errorList != null;
			set => _errorList = !value ? null : _errorList ?? new List<(T, Exception)>();
		}

		public void ClearErrorList()
		{
			_errorList?.Clear();
		}

		public IList<(T, Exception)> ViewErrorList()
		{
			return new ReadOnlyCollection<(T, Exception)>(_errorList ?? new List<(T, Exception)>());
		}

		public (T, Exception) DequeueOldestError()
		{
			if (_errorList != null && _errorList.Any())
			{
				(T, Exception) erroredItem = _errorList.FirstOrDefault();

				_errorList.RemoveAt(0);
				return erroredItem;
			}

			return default;
		}

		/// <summary>
		/// Throws unless the error list is kept. Moves the first error entry for an equal item back
		/// to the end of the queue; this does not start processing, so an idle queue needs
		/// StartProcessingQueue.
		/// </summary>
		public void RequeueErroredItem(T item)
		{
			if (!MaintainErrorList)
				throw new InvalidOperationException();

			lock (_lockObject)
			{
				(T, Exception) errorItem = _errorList.FirstOrDefault(x => x.Item1.Equals(item));

				// A default tuple means no entry matched.
				if (errorItem.Equals(default))
					return;

				_errorList.Remove(errorItem);
				_queuedItems.Add(errorItem.Item1);
			}
		}

		#endregion

		public Func<T, Task> ProcessAction { get; set; }

		/// <summary>
		/// Includes the item being processed, since it stays queued until finished.
		/// </summary>
		public int ItemsRemaining => _queuedItems.Count;

		public bool CurrentlyProcessing { get; private set; }

		/// <summary>
		/// Duplicates, judged by T's Equals, are refused with false; for DataDownloadItem that
		/// means Ids matching while ignoring case.
		/// </summary>
		public bool AddToQueue(T item)
		{
			lock (_lockObject)
			{
				if (_queuedItems.Any(q => q.Equals(item)))
				{
					return false;
				}

				_queuedItems.Add(item);
				return true;
			}
		}

		public void AddToQueue(IEnumerable<T> items)
		{
			foreach (T item in items)
				AddToQueue(item);
		}

		public async Task<bool> StartProcessingQueue(bool waitForCompletion = false, CancellationTokenSource tokenSource = null, int taskWaitDelayMilliseconds = 1000)
		{
			// Waiting polls CurrentlyProcessing and needs a token to end it; cancelling the token
			// returns false while processing carries on.
			if (waitForCompletion && tokenSource == null)
			{
				throw new ArgumentException("If waitForCompletion flag is true then a CancellationTokenSource should be provided");
			}

			try
			{
				//Doesn't block if already processing
				DoProcessLoop();

				// DoProcessLoop sets CurrentlyProcessing inside its first lock before any await,
				// so this check already sees a run it started.
				while (waitForCompletion && CurrentlyProcessing)
					await Task.Delay(taskWaitDelayMilliseconds, tokenSource.Token);
			}
			catch (TaskCanceledException)
			{
				return false;
			}

			return true;
		}

		public virtual async Task<bool> CancelItem(T item)
		{
			lock (_lockObject)
			{
				if (_queuedItems.Contains(item) == false)
				{
					return false;
				}

				_queuedItems.Remove(item);
				// The running ProcessAction is not interrupted; the flag only tells the loop that
				// the item is already gone.
				if (CurrentlyProcessing && EqualityComparer<T>.Default.Equals(item, _currentlyProcessingItem))
					_currentItemCancelled = true;
				// Handlers run while _lockObject is held.
				CancelledItemDiscarded?.Invoke(this, item);
				_cancelledList?.Add(item);
				return true;
			}
		}

		public virtual async Task CancelAllItems()
		{
			lock (_lockObject)
			{
				while (_queuedItems.Any())
				{
					T item = _queuedItems.First();
					_queuedItems.Remove(item);
					if (CurrentlyProcessing && EqualityComparer<T>.Default.Equals(item, _currentlyProcessingItem))
						_currentItemCancelled = true;
					CancelledItemDiscarded?.Invoke(this, item);
					_cancelledList?.Add(item);
				}
			}
		}

		public T GetCurrentlyProcessingItem()
		{
			return _currentlyProcessingItem;
		}

		public IList<T> GetQueuedItems()
		{
			// Leaves out the item being processed, which is still in the list.
			return _queuedItems.Except(new List<T> {_currentlyProcessingItem}).ToList();
		}

		/// <summary>
		/// Returns at once if a run is active or nothing is queued; otherwise claims the run under
		/// the lock and works until the queue is empty.
		/// </summary>
		private async Task DoProcessLoop()
		{
			// Lock the code so there isn't multiple threads running it
			lock (_lockObject)
			{
				// If already processing or nothing to process then leave
				if (CurrentlyProcessing || _queuedItems.Any() == false)
				{
					return;
				}

				CurrentlyProcessing = true;
			}


			try
			{
				T item = default;
				ProcessingStarted?.Invoke(this, _queuedItems.First());

				while (_queuedItems.Any())
				{
					item = _queuedItems.First();

					try
					{
						lock (_lockObject)
						{
							_currentlyProcessingItem = item;
							_currentItemCancelled = false;
						}

						// With no ProcessAction, every item fails here, goes to Error and the
						// error list, and is removed, so the queue still drains.
						if (ProcessAction == null)
						{
							throw new InvalidOperationException("The Processing Action delegate was null");
						}

						//Do something with the item
						ItemStarted?.Invoke(this, item);
						await ProcessAction(item);
						ItemCompleted?.Invoke(this, item);
						_completedList?.Add(item);
					}
					catch (Exception ex)
					{
						//Raise the error event with error and item details
						(T Item, Exception Error) errorTuple = (item, ex);
						Error?.Invoke(this, errorTuple);
						_errorList?.Add(errorTuple);
					}
					finally
					{
						lock (_lockObject)
						{
							if (!_currentItemCancelled)
								_queuedItems.Remove(item);
							_currentItemCancelled = false;
						}
					}
				}

				// Receives the last item taken from the queue.
				ProcessingCompleted?.Invoke(this, item);
			}
			finally
			{
				lock (_lockObject)
				{
					_currentlyProcessingItem = default;
					CurrentlyProcessing = false;
				}

				// Items added while the loop was finishing are picked up by a new run.
				DoProcessLoop();
			}
		}
	}
}
