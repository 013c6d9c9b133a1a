/*
 * Extends Device with an update time, a status name and a list of services with their groups.
 * ServicesTotalCount is set separately from Services.Count, so the two need not match.
 */
using System;
using System.Collections.Generic;
using RangeConfigurator.Common.Models.Service;

namespace RangeConfigurator.Common.Models.Device
{
    public class DeviceDetails : Device
    {
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// CanWink is a string here, while the inherited Wink is a bool.
        /// </summary>
        public string CanWink { get; set; }

        public string StatusName { get; set; }
        public List<ServiceWithGroups> Services { get; set; }

        public int ServicesTotalCount { get; set; }
    }
}
