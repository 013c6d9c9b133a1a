/*
 * A tree node: ParentId is nullable, and Children holds nested GroupNode objects.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Group
{
    public class GroupNode
    {
        public int Id { get; set; }

        public int? ParentId { get; set; }

        public string Name { get; set; }

        public List<GroupNode> Children { get; set; }
    }
}
