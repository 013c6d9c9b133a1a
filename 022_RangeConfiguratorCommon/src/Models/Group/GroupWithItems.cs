/*
 * A group name with the list of GroupItemInfo entries it contains.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Group
{
    public class GroupWithItems
    {
        public string Name { get; set; }
        public List<GroupItemInfo> GroupItems { get; set; }
    }
}
