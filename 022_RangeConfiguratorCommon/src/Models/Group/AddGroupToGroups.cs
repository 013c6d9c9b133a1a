/*
 * Names a group, a set of groups and a configuration; GroupName and Configuration are [Required],
 * while Groups may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace RangeConfigurator.Common.Models.Group
{
    public class AddGroupToGroups
    {
        [Required]
        public string GroupName { get; set; }
        public string[] Groups { get; set; }
        [Required]
        public string Configuration { get; set; }
    }
}
