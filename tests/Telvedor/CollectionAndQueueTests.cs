/*
 * Tests two Telvedor services. ActiveCollectionComparer turns the difference between an old and a
 * new collection into insert, delete, update and no-change callbacks. DynamicAsyncProcessingQueue
 * runs queued items one at a time, refuses duplicates, supports cancellation, and can keep
 * completed, cancelled and error lists. The comparer helper logs each callback as a string, so
 * assertions can compare outcomes without regard to call order.
 */
using Telvedor.Services.CollectionComparison;
using Telvedor.Services.DynamicAsyncProcessingQueue;
using Xunit;

namespace FsaDataRecorderStyx.Tests.TelvedorCommon;

public class CollectionAndQueueTests
{
    private record Lane(int Number, string Shooter);

    /// <summary>
    /// Lanes match by Number and count as changed when the Shooter differs; the sorted mode also
    /// needs a sort comparer, which this helper supplies only when sortable is true.
    /// </summary>
    private static (ActiveCollectionComparer<Lane> Comparer, List<string> Log) Comparer(bool sortable)
    {
        var log = new List<string>();
        var comparer = new ActiveCollectionComparer<Lane>
        {
            ElementEqualityComparer = (x, y) => x?.Number == y?.Number,
            ElementChangedDetector = (x, y) => x.Shooter != y.Shooter,
            InsertAction = lane => { log.Add($"insert {lane.Number}"); return Task.CompletedTask; },
            DeleteAction = lane => { log.Add($"delete {lane.Number}"); return Task.CompletedTask; },
            UpdateAction = (old, lane) => { log.Add($"update {old.Shooter}->{lane.Shooter}"); return Task.CompletedTask; },
            NoChangeAction = lane => { log.Add($"same {lane.Number}"); return Task.CompletedTask; },
            Sortable = sortable,
            ElementSortComparer = sortable ? Comparer<Lane>.Create((x, y) => x.Number.CompareTo(y.Number)) : null
        };
        return (comparer, log);
    }

    // The difference of two collections comes out as insert, delete, update and no-change
    // calls; both the matching and the sorted merge give the same calls.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task Collection_difference_calls_insert_delete_update_and_no_change(bool sortable)
    {
        var (comparer, log) = Comparer(sortable);
        var old = new[] { new Lane(3, "Cid"), new Lane(1, "Max"), new Lane(2, "Ann") };
        // Worked case: lane 1 is only in the old collection (delete), lane 4 is only in the new
        // one (insert), lane 3 keeps its shooter (same), and lane 2 changes from Ann to Bea
        // (update). The null entry produces no call. The log is sorted so that the check ignores
        // call order.
        var now = new[] { new Lane(4, "Dan"), new Lane(2, "Bea"), null!, new Lane(3, "Cid") };

        await comparer.CompareCollections(old, now);

        Assert.Equal(new[] { "delete 1", "insert 4", "same 3", "update Ann->Bea" }, log.OrderBy(s => s, StringComparer.Ordinal));
        Assert.False(comparer.Working);
    }

    [Fact]
    public async Task Comparison_refuses_duplicates_and_missing_rules()
    {
        var (comparer, log) = Comparer(false);
        // Equality is by Number, so two lanes numbered 1 are duplicates even though their shooters
        // differ.
        await Assert.ThrowsAsync<ArgumentException>(() => comparer.CompareCollections(new[] { new Lane(1, "a"), new Lane(1, "b") }, Array.Empty<Lane>()));

        comparer.ElementChangedDetector = null;
        await Assert.ThrowsAsync<ArgumentNullException>(() => comparer.CompareCollections(Array.Empty<Lane>(), Array.Empty<Lane>()));

        var (sorted, _) = Comparer(true);
        sorted.ElementSortComparer = null;
        await Assert.ThrowsAsync<ArgumentException>(() => sorted.CompareCollections(Array.Empty<Lane>(), Array.Empty<Lane>()));
        // No callback ran for any of the refused calls.
        Assert.Empty(log);
    }

    // Queued items are processed one after another; a duplicate of a waiting item is refused,
    // a cancelled one is skipped and a failing one lands in the error list for a retry.
    [Fact]
    public async Task Queue_processes_items_in_order_skipping_duplicates_and_cancelled_items()
    {
        var processed = new List<string>();
        var release = new TaskCompletionSource();
        var failOnce = true;
        var queue = new DynamicAsyncProcessingQueue<string>
        {
            MaintainCompletedList = true,
            MaintainCancelledList = true,
            MaintainErrorList = true,
            ProcessAction = async item =>
            {
                if (item == "a")
                    await release.Task;
                if (item == "c" && failOnce)
                {
                    failOnce = false;
                    throw new InvalidOperationException("c failed");
                }
                lock (processed)
                    processed.Add(item);
            }
        };

        Assert.True(queue.AddToQueue("a"));
        queue.AddToQueue(new[] { "b", "c", "d" });
        Assert.False(queue.AddToQueue("b"));
        // The first argument asks the call to wait until processing ends, which requires the token
        // source; that source cancels after 10 seconds.
        var run = queue.StartProcessingQueue(true, new CancellationTokenSource(10000), 10);
        await TestSupport.WaitUntil(() => queue.GetCurrentlyProcessingItem() == "a");
        Assert.Equal(new[] { "b", "c", "d" }, queue.GetQueuedItems());
        // The item being processed still counts, so adding "a" again is refused until it is
        // cancelled.
        Assert.False(queue.AddToQueue("a"));
        Assert.True(await queue.CancelItem("d"));
        Assert.False(await queue.CancelItem("x"));
        // The running item, cancelled and queued again, runs once more.
        Assert.True(await queue.CancelItem("a"));
        Assert.True(queue.AddToQueue("a"));

        release.SetResult();
        Assert.True(await run);

        // ProcessAction takes no token, so the cancelled first "a" still finishes after release
        // and also appears in the completed list. The requeued "a" runs last, c failed once, and d
        // was skipped.
        Assert.Equal(new[] { "a", "b", "a" }, processed);
        Assert.Equal(new[] { "a", "b", "a" }, queue.ViewCompletedList());
        Assert.Equal(new[] { "d", "a" }, queue.ViewCancelledList());
        Assert.Equal("c failed", queue.ViewErrorList().Single().Item2.Message);

        queue.RequeueErroredItem("c");
        // failOnce is now false, so the requeued c succeeds, leaving the error list and the queue
        // empty.
        Assert.True(await queue.StartProcessingQueue(true, new CancellationTokenSource(10000), 10));
        Assert.Equal(new[] { "a", "b", "a", "c" }, processed);
        Assert.Empty(queue.ViewErrorList());
        Assert.Equal(0, queue.ItemsRemaining);
    }

    [Fact]
    public async Task Queue_requires_a_token_source_to_wait_and_tracking_to_requeue()
    {
        var queue = new DynamicAsyncProcessingQueue<string>();
        await Assert.ThrowsAsync<ArgumentException>(() => queue.StartProcessingQueue(true));
        // Without MaintainErrorList there is no error list to requeue from.
        Assert.Throws<InvalidOperationException>(() => queue.RequeueErroredItem("a"));

        var errors = new List<(string, Exception)>();
        queue.Error += (_, error) => errors.Add(error);
        queue.AddToQueue("a");
        Assert.True(await queue.StartProcessingQueue(true, new CancellationTokenSource(10000), 10));
        // With no ProcessAction set, the item fails with InvalidOperationException, which is
        // reported through the Error event, while the run itself still returns true.
        Assert.IsType<InvalidOperationException>(Assert.Single(errors).Item2);
    }
}
