/*
 * Builds and parses topology group names made of a prefix plus a zero-padded position, and holds
 * the prefixes the naming conventions share. Positions are written with three digits and read back
 * as the three characters right after the prefix, with a two-character fallback for distance
 * names. The lane and distance readers return false instead of throwing, while the general
 * extractor throws on malformed input.
 */
using System;
using RangeConfigurator.Common.Exceptions.Service;
using RangeConfigurator.Common.Models.Service;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public static class GroupNames
{
    private const int PositionDigits = 3;
    private const int PositionDigitsShort = 2;

    public const string LanePrefix = "Lane_";
    public const string LonSegmentPrefix = "LonSegment_";
    public const string TCUGroupPrefix = "TcuGroup_";
    public const string RangeScoreBoardPrefix = "RangeScoreBoard_";
    public const string RangeControlStationPrefix = "RangeControlStation_";
    public const string DistanceIndexPrefix = "DistanceIndex.";
    public const string DistancePrefix = "Distance.";

    /// <summary>
    /// Reads the three characters after the prefix: "Lane_012.Service" with "Lane_" gives 12. Only
    /// the prefix length is used, not its text; a short or non-numeric name makes Substring or
    /// int.Parse throw.
    /// </summary>
    public static int ExtractTopologyPositionFromGroupName(string groupName, string groupNamePrefix)
    {
        var topologyPositionText = groupName.Substring(groupNamePrefix.Length, PositionDigits);
        var position = int.Parse(topologyPositionText);

        return position;
    }

    /// <summary>
    /// Pads to at least three digits: 7 gives prefix plus "007"; 1234 gives "1234", which the
    /// three-character readers then read as 123.
    /// </summary>
    public static string GetGroupForTopologyPosition(int position, string groupNamePrefix)
    {
        return groupNamePrefix + position.ToString($"D{PositionDigits}");
    }

    /// <summary>
    /// A blank name or prefix gives false rather than a match.
    /// </summary>
    public static bool IsGroupOfProvidedTopology(string groupName, string groupNamePrefix)
    {
        if (string.IsNullOrWhiteSpace(groupName) || string.IsNullOrWhiteSpace(groupNamePrefix))
        {
            return false;
        }

        return groupName.StartsWith(groupNamePrefix);
    }

    public static bool TryExtractLaneFromGroupName(string groupName, out int? lane)
    {
        lane = null;
        
        if (string.IsNullOrWhiteSpace(groupName) || !groupName.StartsWith(LanePrefix))
        {
            return false;
        }

        // "Lane_003.Device" gives 3; "Lane_ab1" fails TryParse, so false is returned with lane
        // left null.
        var isParsedSuccessfully = int.TryParse(groupName.Substring(LanePrefix.Length, PositionDigits), out var parsedLane);
        
        if (!isParsedSuccessfully)
        {
            return false;
        }

        lane = parsedLane;
        return true;
    }

    public static bool TryExtractPositionFromGroupName(string groupName, out float? position)
    {
        position = null;
        
        if (string.IsNullOrWhiteSpace(groupName) || !groupName.StartsWith(DistancePrefix))
        {
            return false;
        }

        // Takes three characters only when the name is long enough, otherwise parses an empty
        // string, which fails: "Distance.100.Service" gives 100.
        var isParsedSuccessfully = float.TryParse(groupName.Length >= DistancePrefix.Length + PositionDigits ? groupName.Substring(DistancePrefix.Length, PositionDigits) : string.Empty, out var parsedPosition);

        if (!isParsedSuccessfully)
        {
            // Reached for names such as "Distance.50", where fewer than three characters follow
            // the prefix; reading two gives 50.
            isParsedSuccessfully = float.TryParse(groupName.Substring(DistancePrefix.Length, PositionDigitsShort), out parsedPosition);
        }

        if (!isParsedSuccessfully)
        {
            return false;
        }

        position = parsedPosition;
        return true;
    }
}
