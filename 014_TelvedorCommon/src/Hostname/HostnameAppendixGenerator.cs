namespace Telvedor.Common.Hostname;

public class HostnameAppendixGenerator
{
    /// <summary>
    /// Generates the hostname appendix for a lane device with a given lane number.
    /// </summary>
    /// <param name="laneNumber">The lane number.</param>
    /// <returns>The hostname appendix for a lane device with the specified lane number.</returns>
    public string GenerateHostnameAppendixForLaneDevice(int laneNumber)
    {
        // D3 pads to three digits: lane 7 gives "-lane007". Numbers of 1000 and up get four
        // digits, and negative numbers keep the sign, as in "-lane-007".
        return $"-lane{laneNumber:D3}";
    }

    /// <summary>
    /// Generates a hostname appendix for a specific lane and distance.
    /// </summary>
    /// <param name="laneNumber">The number of the lane.</param>
    /// <param name="distance">The distance.</param>
    /// <returns>The hostname appendix for the specified lane and distance.</returns>
    public string GenerateHostnameAppendixForLaneAndDistanceDevice(int laneNumber, string distance)
    {
        // The distance text is added as given, for example lane 12 and "25m" give "-lane012-25m".
        return $"-lane{laneNumber:D3}-{distance}";
    }

    /// <summary>
    /// Generates the hostname appendix for a segment device with a given segment number.
    /// </summary>
    /// <param name="segmentNumber">The segment number.</param>
    /// <returns>The hostname appendix for a segment device with the specified segment number.</returns>
    public string GenerateHostnameAppendixForSegmentDevice(int segmentNumber)
    {
        // Segment 3 gives "-segment003".
        return $"-segment{segmentNumber:D3}";
    }

    /// <summary>
    /// Generates a hostname appendix for a range device with a given device index.
    /// </summary>
    /// <param name="deviceIndex">The device index.</param>
    /// <returns>The hostname appendix for a range device with the specified device index.</returns>
    public string GenerateHostNameAppendixForRangeDevice(int deviceIndex)
    {
        // No prefix: index 5 gives "-005".
        return $"-{deviceIndex:D3}";
    }
}
