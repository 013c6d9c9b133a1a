/*
 * Positioning for devices without a lane or position: it yields an empty appendix and an empty,
 * non-null filter array.
 */
using System.Collections.Generic;
using ServiceInteractions.Domain;

namespace RangeDevices.Common.Models;

public class SingletonPositioning : IPositioning
{
    public string GetPositionAppendix()
    {
        return string.Empty;
    }
        
    public string[] GetPositionFilters()
    {
        var positionList = new List<string>(0);
        return positionList.ToArray();
    }
}
