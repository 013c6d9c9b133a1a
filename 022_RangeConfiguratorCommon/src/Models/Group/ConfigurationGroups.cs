/*
 * Splits a configuration's group names into service groups and device groups.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Group
{
    public class ConfigurationGroups
    {
        public List<string> ServiceGroups { get; set; }
        public List<string> DeviceGroups { get; set; }
    }
}
