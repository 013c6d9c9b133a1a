/*
 * Contract for a comparer that pairs the elements of an old and a new collection and awaits
 * caller-supplied insert, delete, update or no-change callbacks for each pair; equality, change
 * and emptiness delegates configure matching, and Working reports a run in progress.
 */
namespace Telvedor.Services.CollectionComparison
{
    public interface IActiveCollectionComparer<TElement>
    {
        Func<TElement, Task>? DeleteAction { get; set; }

        Func<TElement, TElement, bool>? ElementChangedDetector { get; set; }

        Func<TElement, TElement, bool>? ElementEqualityComparer { get; set; }

        Func<TElement, bool> ElementIsEmptyPredicate { get; set; }

        IComparer<TElement>? ElementSortComparer { get; set; }

        Func<TElement, Task>? InsertAction { get; set; }

        Func<TElement, Task>? NoChangeAction { get; set; }

        bool Sortable { get; set; }

        Func<TElement, TElement, Task>? UpdateAction { get; set; }

        bool Working { get; }

        Task CompareCollections(
            IEnumerable<TElement> oldCollection,
            IEnumerable<TElement> newCollection);
    }
}
