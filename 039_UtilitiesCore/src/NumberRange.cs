/*
 * Parses a semicolon-separated list of numbers and inclusive ranges, so "9;3-5;4" gives 3, 4, 5,
 * 9. If any part is malformed, it returns null for the whole input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UtilitiesCore
{
    public static class NumberRange
    {
        public static List<int> GetNumbers(string numberRange)
        {
            if (string.IsNullOrEmpty(numberRange))
                return null;

            var listResult = new List<int>();

            foreach (var range in numberRange.Split(';'))
            {
                // Blank parts are skipped, so "1;;2" and a trailing semicolon are accepted.
                if (range.Trim() == string.Empty) continue;

                // Splitting on '-' means a negative number such as "-3" yields an empty first
                // part, so the input is rejected.
                var ranges = range.Split('-');

                if (ranges.Length == 1)
                {
                    if (int.TryParse(ranges[0], out int number))
                    {
                        listResult.Add(number);
                        continue;
                    }
                    return null;
                }
                else if (ranges.Length == 2)
                {
                    if (int.TryParse(ranges[0], out int rangeLower)
                        && int.TryParse(ranges[1], out int rangeHigher))
                    {
                        // Equal bounds such as "4-4" are rejected, as are reversed ones.
                        if (rangeLower >= rangeHigher)
                            return null;
                        listResult.AddRange(Enumerable.Range(rangeLower, rangeHigher - rangeLower + 1));
                        continue;
                    }
                    return null;
                }
                else
                {
                    return null;
                }

            }
            return listResult.Distinct().OrderBy(o => o).ToList();
        }
    }
}
