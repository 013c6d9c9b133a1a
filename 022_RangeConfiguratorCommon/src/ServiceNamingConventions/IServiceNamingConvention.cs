using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

/// <summary>
/// Used by the IServiceAndTopologyDiscovery interface to discover and handle services and groups.
/// Group-name rules for one service. The two settable members let callers adjust distance index use
/// and segment size after creation.
/// </summary>
public interface IServiceNamingConvention
{
    string ServiceName { get; }

    Enums.Enums.ServiceType ServiceType { get; }

    /// <summary>
    /// Combined with a topology position to form main group names.
    /// </summary>
    string GroupNamePrefix { get; }

    bool IsUsingDistanceIndex { get; set; }

    bool IsUsingDistance { get; }
        
    string ServiceGroupNameSuffix { get; }

    string DeviceGroupNameSuffix { get; }

    bool IsGroupingLanes { get; }

    /// <summary>
    /// Settable, like IsUsingDistanceIndex, so the segment size can be overridden at runtime.
    /// </summary>
    int DefaultSegmentSize { get; set; }

    /// <summary>
    /// Is used to convert given positions into topology position (e.g. LonSegment number) numbers as they are used in configurations
    /// </summary>
    string GetMainGroupForTopologyPosition(int position);

    string GetServiceGroupForTopologyPosition(int position);

    string GetDeviceGroupForTopologyPosition(int position);

    /// <summary>
    /// Distance-based variants take the distance as a string and are used when IsUsingDistance
    /// holds.
    /// </summary>
    string GetServiceGroupForDistancePosition(string distance);

    string GetDeviceGroupForDistancePosition(string distance);

    /// <summary>
    /// Extract the topology position number from a group name.
    /// Expects a name that begins with GroupNamePrefix.
    /// </summary>
    int ExtractTopologyPositionFromGroupName(string groupName);
}
