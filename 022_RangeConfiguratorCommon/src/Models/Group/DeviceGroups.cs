/*
 * Links a device MAC address to an array of groups within one configuration; only Groups lacks
 * [Required].
 */
using System.ComponentModel.DataAnnotations;

namespace RangeConfigurator.Common.Models.Group
{
    public class DeviceGroups
    {
        [Required]
        public string DeviceMacAddress { get; set; }

        public string [] Groups { get; set; }

        [Required]
        public string Configuration { get; set; }
    }
}
