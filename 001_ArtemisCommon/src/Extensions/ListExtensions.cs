/*
 * Splits a list into consecutive chunks by grouping each element's index divided by chunkSize.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Artemis.Common.Extensions
{
  public static class ListExtensions
  {
    public static List<List<T>> Partition<T>(this List<T> values, int chunkSize)
    {
      // E.g. five items with chunkSize 2 give [0,1], [2,3], [4]; the last chunk may be shorter.
      return values.Select((x, i) => new { Index = i, Value = x })
                   .GroupBy(x => x.Index / chunkSize)
                   .Select(x => x.Select(v => v.Value).ToList())
                   .ToList();
    }
  }
}
