using System.Collections.Generic;
using System;
using System.Linq;
using ResourceServer.Common.Models.Resources.Hephaistos;
using Serilog;

namespace ResourceServer.Common.Extentions;

public static class ArrayExtensions
{
    /// <summary>
    /// bubble sort implementationon extension for List
    /// </summary>
    public static void BubbleSort<T>(this List<T> array) where T : IComparable<T>
    {
        // Each pass moves the largest remaining element to index n-1, so n shrinks by one per
        // pass. Example: [3,1,2] becomes [1,2,3] after the first pass, and the second pass makes
        // no swap and ends the loop.
        int n = array.Count;
        bool swapped;

        // An empty or one-element list runs a single pass with no comparisons and returns
        // unchanged. Equal elements are never swapped, so the sort is stable.
        do
        {
            swapped = false;
            for (int i = 1; i < n; i++)
            {
                if (array[i - 1].CompareTo(array[i]) > 0)
                {
                    T temp = array[i - 1];
                    array[i - 1] = array[i];
                    array[i] = temp;
                    swapped = true;
                }
            }

            n--; // Reduz o tamanho da parte não ordenada da lista, pois o maior elemento já está no final.
        } while (swapped);
    }

    /// <summary>
    /// Orders the entries so that every template entry precedes the entries based on it
    /// </summary>
    public static List<HephaistosEntry> SortByDependencies(this List<HephaistosEntry> entries)
    {
        // Maps a template's DefinitionId to the entries whose TemplateId points at it.
        var graph = new Dictionary<Guid, List<HephaistosEntry>>();
        var result = new List<HephaistosEntry>();
        var visited = new HashSet<Guid>();
        var tempMarked = new HashSet<Guid>();

        // Depth-first walk that adds each entry before its dependents, so the result is in
        // pre-order.
        bool Visit(HephaistosEntry entry)
        {
            // Reaching an entry that is still on the current path means a cycle, and it throws.
            if (tempMarked.Contains(entry.DefinitionId))
            {
                throw new InvalidOperationException("Cyclic dependency found in entries.");
            }

            if (!visited.Contains(entry.DefinitionId))
            {
                tempMarked.Add(entry.DefinitionId);
                // Marking the entry as visited on entry means a repeated DefinitionId is emitted
                // only once.
                visited.Add(entry.DefinitionId);
                result.Add(entry);

                if (graph.TryGetValue(entry.DefinitionId, out var dependents))
                {
                    foreach (var dependent in dependents)
                    {
                        if (!Visit(dependent))
                        {
                            return false;
                        }
                    }
                }

                tempMarked.Remove(entry.DefinitionId);
            }

            return true;
        }

        // Build all edges before walking, so input order does not matter.
        foreach (var item in entries)
        {
            if (item.TemplateId.HasValue)
            {
                if (!graph.ContainsKey(item.TemplateId.Value))
                {
                    graph[item.TemplateId.Value] = new List<HephaistosEntry>();
                }

                graph[item.TemplateId.Value].Add(item);
            }
        }

        // Entries without a TemplateId, or whose template is absent from the list, start a walk.
        // Entries that sit only in a cycle are left out of the result.
        var ids = new HashSet<Guid>(entries.Select(e => e.DefinitionId));
        foreach (var root in entries.Where(e => !e.TemplateId.HasValue || !ids.Contains(e.TemplateId.Value)))
        {
            if (!Visit(root))
            {
                Log.Logger.Error("Error during sorting dependencies");
            }
        }

        return result;
    }
}
