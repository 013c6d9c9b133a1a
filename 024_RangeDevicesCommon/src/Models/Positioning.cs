using System.Collections.Generic;
using ServiceInteractions.Domain;

namespace RangeDevices.Common.Models;

public class Positioning : IPositioning
{
    /// <summary>
    /// Range lane.
    /// </summary>
    public int Lane { get; set; }
        
    /// <summary>
    /// having a position is optional. if its set to null+empty no position is set.
    /// </summary>
    public string? Position { get; set; }
        
    /// <summary>
    /// Always returns the lane filter first, padded to three digits. For example, lane 7 gives
    /// "lane_007". The position filter follows only when Position is neither null nor empty.
    /// </summary>
    public string[] GetPositionFilters()
    {
        var positionList = new List<string>
        {
            $"lane_{Lane:D3}"
        };

        if (!string.IsNullOrEmpty(Position))
            positionList.Add($"position_{Position}");

        return positionList.ToArray();
    }

    /// <summary>
    /// Joins the filters with '/'. For example, lane 7 with position "A" gives
    /// "lane_007/position_A".
    /// </summary>
    public string GetPositionAppendix()
    {
        return string.Join("/", GetPositionFilters());
    }
}
