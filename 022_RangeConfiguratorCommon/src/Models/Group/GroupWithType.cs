/*
 * A group name with a string type and a child flag.
 */
namespace RangeConfigurator.Common.Models.Group
{
    public class GroupWithType
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public bool IsGroupChild { get; set; }
    }
}
