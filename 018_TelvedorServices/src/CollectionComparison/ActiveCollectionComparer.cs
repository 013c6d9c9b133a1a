/*
 * Compares an old and a new collection and reports each difference by awaiting caller-supplied
 * callbacks. CompareCollections first rejects duplicates and missing required delegates. Then,
 * guarded by the Working flag, it picks one of two pairing strategies: a sorted merge driven by
 * ElementSortComparer, or a lookup of each old element in the new collection through
 * ElementEqualityComparer. Both strategies drop empty elements and build a list of (old, new)
 * pairs. PerformActions then routes each pair to the insert, delete, update or no-change callback
 * in list order.
 */
namespace Telvedor.Services.CollectionComparison
{
    public class ActiveCollectionComparer<TElement> : IActiveCollectionComparer<TElement>
    {
        /// <summary>
        /// Awaited for each old element left without a counterpart; when null, deletions are passed
        /// over silently.
        /// </summary>
        public virtual Func<TElement, Task>? DeleteAction { get; set; } = default!;

        /// <summary>
        /// Required; for a matched (old, new) pair, true sends it to UpdateAction and false to
        /// NoChangeAction.
        /// </summary>
        public virtual Func<TElement, TElement, bool>? ElementChangedDetector { get; set; } = default!;

        /// <summary>
        /// Required; it matches elements in the duplicate check and in unsorted mode, while sorted
        /// mode matches by ElementSortComparer instead.
        /// </summary>
        public virtual Func<TElement, TElement, bool>? ElementEqualityComparer { get; set; } = default!;

        /// <summary>
        /// Backed by the protected field that also holds the default predicate; setting null here
        /// is accepted and only rejected when the next comparison starts.
        /// </summary>
        public virtual Func<TElement, bool> ElementIsEmptyPredicate
        {
            get => _elementIsEmptyPredicate;
            set { _elementIsEmptyPredicate = value; }
        }

        /// <summary>
        /// In sorted mode a Compare result of 0 means the same element, so it must agree with the
        /// order both lists are sorted in.
        /// </summary>
        public virtual IComparer<TElement>? ElementSortComparer { get; set; } = default!;

        public virtual Func<TElement, Task>? InsertAction { get; set; } = default!;

        public virtual Func<TElement, Task>? NoChangeAction { get; set; } = default!;

        public virtual bool Sortable { get; set; } = false;

        public virtual Func<TElement, TElement, Task>? UpdateAction { get; set; } = default!;

        /// <summary>
        /// True while a comparison runs; a second CompareCollections call made meanwhile returns at
        /// once without invoking any callback.
        /// </summary>
        public bool Working { get; protected set; } = false;

        public virtual async Task CompareCollections(IEnumerable<TElement> oldCollection, IEnumerable<TElement> newCollection)
        {
            // Validation runs before Working is touched, so an exception thrown here leaves the
            // flag unchanged.
            EnsureNoDuplicates(oldCollection);
            EnsureNoDuplicates(newCollection);
            EnsureRequiredLambdaFunctions();

            var started = false;

            try
            {
                if (!Working)
                {
                    Working = true;
                    started = true;
                    if (Sortable)
                    {
                        await CompareSortableCollections(oldCollection, newCollection);
                    }
                    else
                    {
                        await CompareUnsortableCollections(oldCollection, newCollection);
                    }
                }
            }
            finally
            {
                // Only the call that set Working clears it; a skipped call leaves it untouched.
                if (started)
                {
                    Working = false;
                }
            }
        }

        private async Task CompareSortableCollections(IEnumerable<TElement> oldCollection, IEnumerable<TElement> newCollection)
        {
            // Empty elements are filtered out, so they never produce insert or delete callbacks.
            var oldList = oldCollection.Where(x => IsNotEmptyValue(x)).ToList();
            var newList = newCollection.Where(x => IsNotEmptyValue(x)).ToList();

            oldList.Sort(ElementSortComparer);
            newList.Sort(ElementSortComparer);

            var oldListIndex = 0;
            var newListIndex = 0;

            var mergedList = new List<(TElement?, TElement?)>();

            // Two-pointer merge over both sorted lists, where the smaller side is emitted alone;
            // with integer keys, old [1,3,4] and new [2,3,5] give (1,-), (-,2), (3,3), (4,-),
            // (-,5).
            while (oldListIndex < oldList.Count || newListIndex < newList.Count)
            {
                if (oldListIndex >= oldList.Count)
                {
                    // the item needs to be inserted.
                    mergedList.Add((default, newList[newListIndex]));
                    newListIndex++;
                }
                else if (newListIndex >= newList.Count)
                {
                    // old was deleted.
                    mergedList.Add((oldList[oldListIndex], default));
                    oldListIndex++;
                }
                else
                {
                    if (ElementSortComparer!.Compare(oldList[oldListIndex], newList[newListIndex]) == 0)
                    {
                        // updated, no change, or replaced
                        mergedList.Add((oldList[oldListIndex], newList[newListIndex]));
                        oldListIndex++;
                        newListIndex++;
                    }
                    else if (ElementSortComparer.Compare(oldList[oldListIndex], newList[newListIndex]) < 0)
                    {
                        // the item was deleted,
                        // but check the rest of the collection for a replacement
                        mergedList.Add((oldList[oldListIndex], default));
                        oldListIndex++;
                    }
                    else if (ElementSortComparer.Compare(oldList[oldListIndex], newList[newListIndex]) > 0)
                    {
                        // the item needs to be inserted but
                        // check the rest of the collection for a replacement
                        mergedList.Add((default, newList[newListIndex]));
                        newListIndex++;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            await PerformActions(mergedList);
        }

        private async Task CompareUnsortableCollections(IEnumerable<TElement> oldCollection, IEnumerable<TElement> newCollection)
        {
            var oldList = oldCollection.Where(x => IsNotEmptyValue(x)).ToList();
            var newList = newCollection.Where(x => IsNotEmptyValue(x)).ToList();

            var mergedList = new List<(TElement?, TElement?)>();

            foreach (var item in oldCollection.Where(x => IsNotEmptyValue(x)))
            {
                // SingleOrDefault yields default when no new element matches and throws
                // InvalidOperationException if more than one does.
                var replacement = newCollection.SingleOrDefault(x => ElementEqualityComparer!(item!, x));

                // A default result counts as no match only if ElementIsEmptyPredicate treats
                // default as empty, which the built-in predicate does.
                if (IsEmptyValue(replacement!))
                {
                    mergedList.Add((item, default));
                }
                else
                {
                    mergedList.Add((item, replacement)!);
                }

                if (replacement != null)
                {
                    newList.Remove(replacement!);
                }

                oldList.Remove(item);
            }

            // Matched elements were removed above, so newList now holds only elements with no old
            // counterpart, and each becomes an insert.
            foreach (var item in newList)
            {
                mergedList.Add((default, item));
            }

            await PerformActions(mergedList);
        }

        /// <summary>
        /// Callbacks run one at a time in list order, each awaited before the next; a throwing
        /// callback stops the remaining pairs, and the finally in CompareCollections still clears
        /// Working.
        /// </summary>
        private async Task PerformActions(List<(TElement? oldElement, TElement? newElement)> mergedList)
        {
            foreach (var item in mergedList)
            {
                // A pair with only the new side present is an insert and one with only the old
                // side is a delete; any other pair goes to ElementChangedDetector.
                if (IsEmptyValue(item.oldElement!) && IsNotEmptyValue(item.newElement!))
                {
                    if (InsertAction != null)
                    {
                        await InsertAction(item.newElement!);
                    }
                }
                else if (IsNotEmptyValue(item.oldElement!) && IsEmptyValue(item.newElement!))
                {
                    if (DeleteAction != null)
                    {
                        await DeleteAction(item.oldElement!);
                    }
                }
                else if (ElementChangedDetector!(item.oldElement!, item.newElement!))
                {
                    if (UpdateAction != null)
                    {
                        await UpdateAction(item.oldElement!, item.newElement!);
                    }
                }
                else
                {
                    if (NoChangeAction != null)
                    {
                        // The no-change callback receives the new element of the pair.
                        await NoChangeAction(item.newElement!);
                    }
                }
            }
        }

        protected virtual bool IsEmptyValue(TElement item)
        {
            // Filtering and pair routing both go through this virtual method, so an override
            // changes them together.
            return _elementIsEmptyPredicate(item);
        }

        protected virtual bool IsNotEmptyValue(TElement item)
        {
            return !IsEmptyValue(item);
        }

        private void EnsureNoDuplicates(IEnumerable<TElement> collection)
        {
            foreach (var item in collection)
            {
                // The count includes the item itself, so a value above 1 is a duplicate; ids [7,
                // 9, 7] give 2 for 7 and throw. Each item rescans the whole collection.
                if (collection.Count(x => ElementEqualityComparer!(x, item)) > 1)
                {
                    throw new ArgumentException($"There are duplicates of item {item}");
                }
            }
        }

        /// <summary>
        /// Virtual so subclasses can add requirements; the insert, delete, update and no-change
        /// callbacks stay optional.
        /// </summary>
        protected virtual void EnsureRequiredLambdaFunctions()
        {
            if (ElementEqualityComparer == null)
            {
                throw new ArgumentNullException(nameof(ElementEqualityComparer));
            }

            if (ElementChangedDetector == null)
            {
                throw new ArgumentNullException(nameof(ElementChangedDetector));
            }

            if (_elementIsEmptyPredicate == null)
            {
                throw new ArgumentNullException(nameof(ElementIsEmptyPredicate));
            }

            if (Sortable && ElementSortComparer == null)
            {
                throw new ArgumentException("The ElementSortComparer must not be null if the collection is Sortable");
            }
        }

        /// <summary>
        /// Counts null or a value equal to default(TElement) as empty; for int, 0 is therefore
        /// dropped from both collections and never reported.
        /// </summary>
        protected Func<TElement, bool> _elementIsEmptyPredicate = item => item == null || item.Equals(default(TElement));
    }
}
