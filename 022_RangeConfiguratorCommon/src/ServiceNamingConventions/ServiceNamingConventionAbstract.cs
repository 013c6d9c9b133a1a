/*
 * Shared base for the naming conventions: it stores the settings passed by subclasses and derives
 * group names from them. Topology groups are the prefix plus a three-digit position with .Service
 * or .Device appended; distance groups are Distance. plus the distance text with the same
 * suffixes. Reading a position back goes through GroupNames with this instance's prefix.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public abstract class ServiceNamingConventionAbstract : IServiceNamingConvention
{
    private const string ServiceGroupNameSuffixConst = ".Service";
    private const string DeviceGroupNameSuffixConst = ".Device";

    public Enums.Enums.ServiceType ServiceType { get; }

    public string ServiceName { get; }

    public string GroupNamePrefix { get; }

    public bool IsUsingDistance { get; }

    public bool IsUsingDistanceIndex { get; set; }
        
    public string ServiceGroupNameSuffix { get; } = ServiceGroupNameSuffixConst;
        
    public string DeviceGroupNameSuffix { get; } = DeviceGroupNameSuffixConst;

    public bool IsGroupingLanes { get; }

    public int DefaultSegmentSize { get; set; }
        
    protected ServiceNamingConventionAbstract(string serviceName, Enums.Enums.ServiceType serviceType, string groupNamePrefix, 
        bool isUsingDistance, bool isUsingDistanceIndex, bool isGroupingLanesAndDistances, int segmentSize)
    {
        ServiceName = serviceName;
        ServiceType = serviceType;
        GroupNamePrefix = groupNamePrefix;
        IsUsingDistance = isUsingDistance;
        IsUsingDistanceIndex = isUsingDistanceIndex;
        // The isGroupingLanesAndDistances argument is what feeds IsGroupingLanes.
        IsGroupingLanes = isGroupingLanesAndDistances;
        DefaultSegmentSize = segmentSize;
    }

    public string GetMainGroupForTopologyPosition(int position)
    {
        var result = GroupNames.GetGroupForTopologyPosition(position, GroupNamePrefix);
            
        return result;
    }
        
    public string GetServiceGroupForTopologyPosition(int position)
    {
        // Prefix Lane_ and position 4 give Lane_004.Service.
        return GetMainGroupForTopologyPosition(position) + ServiceGroupNameSuffix;
    }

    public string GetDeviceGroupForTopologyPosition(int position)
    {
        return GetMainGroupForTopologyPosition(position) + DeviceGroupNameSuffix;
    }
        
    public string GetServiceGroupForDistancePosition(string distance)
    {
        // Uses the fixed text Distance. instead of the prefix, so distance group names do not
        // depend on the convention: "50" gives Distance.50.Service.
        return "Distance." + distance + ServiceGroupNameSuffix;
    }

    public string GetDeviceGroupForDistancePosition(string distance)
    {
        return "Distance." + distance + DeviceGroupNameSuffix;
    }

    /// <summary>
    /// Throws, as GroupNames does, when fewer than three digits follow the prefix length.
    /// </summary>
    public int ExtractTopologyPositionFromGroupName(string groupName)
    {
        return GroupNames.ExtractTopologyPositionFromGroupName(groupName, GroupNamePrefix);
    }
}
