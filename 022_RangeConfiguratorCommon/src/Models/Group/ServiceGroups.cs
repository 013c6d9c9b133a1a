/*
 * Links a service on one device, within a configuration, to a set of groups. ServiceName,
 * Configuration and DeviceMacAddress are [Required]; Groups may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace RangeConfigurator.Common.Models.Group
{
    public class ServiceGroups
    {
        [Required]
        public string ServiceName { get; set; }

        public string[] Groups { get; set; }

        [Required]
        public string Configuration { get; set; }

        [Required]
        public string DeviceMacAddress { get; set; }
    }
}
