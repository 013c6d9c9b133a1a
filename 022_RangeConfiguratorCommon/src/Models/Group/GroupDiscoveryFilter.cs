/*
 * Filters group discovery by parent group name and name prefix, with a flag to include service and
 * device groups.
 */
namespace RangeConfigurator.Common.Models.Group
{
    public class GroupDiscoveryFilter
    {
        public string ParentGroupName { get; set; }
        public string GroupNamePrefix { get; set; }
        public bool IncludeServiceAndDeviceGroups { get; set; }
    }
}
