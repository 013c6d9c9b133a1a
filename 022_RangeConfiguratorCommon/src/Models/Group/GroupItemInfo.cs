/*
 * One member of a group, with a string ItemType and fields for a device and a service;
 * GroupWithItems holds a list of these.
 */
namespace RangeConfigurator.Common.Models.Group
{
    public class GroupItemInfo
    {
        public string Name { get; set; }

        public string ItemType { get; set; }

        public string DeviceMacAddress { get; set; }

        public string ServiceName { get; set; }

        public string ServiceEndpoint { get; set; }

        public bool IsGroupChild { get; set; }

        public int Id { get; set; }
    }
}
