using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

/// <summary>
/// Group-name rules for one service. The two settable members let callers adjust distance index use
/// and segment size after creation.
/// </summary>
public interface IServiceNamingConvention
{
    string ServiceName { get; }

    Enums.Enums.ServiceType ServiceType { get; }

    string GroupNamePrefix { get; }

    bool IsUsingDistanceIndex { get; set; }

    bool IsUsingDistance { get; }
        
    string ServiceGroupNameSuffix { get; }

    string DeviceGroupNameSuffix { get; }

    bool IsGroupingLanes { get; }

    int DefaultSegmentSize { get; set; }

    string GetMainGroupForTopologyPosition(int position);

    string GetServiceGroupForTopologyPosition(int position);

    string GetDeviceGroupForTopologyPosition(int position);

    string GetServiceGroupForDistancePosition(string distance);

    string GetDeviceGroupForDistancePosition(string distance);

    /// <summary>
    /// Expects a name that begins with GroupNamePrefix.
    /// </summary>
    int ExtractTopologyPositionFromGroupName(string groupName);
}
