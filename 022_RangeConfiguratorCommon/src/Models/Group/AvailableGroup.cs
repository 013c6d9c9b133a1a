/*
 * A group name, with IsAdded flagging whether that group is already added.
 */
namespace RangeConfigurator.Common.Models.Group
{
    public class AvailableGroup
    {
        public string GroupName { get; set; }
        public bool IsAdded { get; set; }
    }
}
