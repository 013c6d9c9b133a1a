/*
 * Turns lane text such as "3,1-2,2" into sorted, distinct, positive lane numbers, and checks
 * whether a lane is in such text.
 */
using System.Collections.Generic;
using System.Linq;

namespace RangeOperations.Common.Helpers;

public static class LaneParser
{
    /// <summary>
    /// Splits on commas and expands each "a-b" part inclusively. It drops values below one and
    /// duplicates, then sorts, so "3,1-2,2" gives [1,2,3]. Null or empty input gives an empty list,
    /// and a non-numeric part makes int.Parse throw.
    /// </summary>
    public static List<int> ParseLanes(string inputStr)
    {
        if (string.IsNullOrEmpty(inputStr))
            return new List<int>();

        var ranges = inputStr.Split(',');
        var lanes = new List<int>();

        foreach (string range in ranges)
        {
            if (range.Contains("-"))
            {
                // Only the first two pieces are read. A part like "-2" splits into an empty first
                // piece, which int.Parse cannot read.
                var limit = range.Split('-');
                int iLower = int.Parse(limit[0]);
                int iHigher = int.Parse(limit[1]);
                for (int i = iLower; i <= iHigher; i++)
                {
                    if (i > 0 && !lanes.Contains(i))
                    {
                        lanes.Add(i);
                    }
                }
            }
            else
            {
                int lane = int.Parse(range);
                if (lane > 0 && !lanes.Contains(lane))
                {
                    lanes.Add(lane);
                }
            }
        }
        lanes.Sort();
        return lanes;
    }

    /// <summary>
    /// Parses the whole string again on every call.
    /// </summary>
    public static bool ContainsLane(string inputStr, int lane)
    {
        return LaneParser.ParseLanes(inputStr).Contains(lane);
    }
}
