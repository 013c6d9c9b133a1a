/*
 * Describes a device by its MAC address, group memberships, integer status code, last shout time
 * and network address. DeviceDetails extends it, while ServiceByName and Register hold instances
 * of it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.Models.Device
{
    public class Device
    {
        /// <summary>
        /// When validated, MaxLength(50) rejects MAC address strings longer than 50 characters.
        /// </summary>
        [MaxLength(50)]
        public string DeviceMacAddress { get; set; }

        public List<string> Groups { get; set; }
        public int Status { get; set; }
        public DateTime LastShoutTime { get; set; }
        public bool IsGroupChild { get; set; }
        public bool Wink { get; set; }

        [DataMember(Name = "IP")]
        public string IpAddress { get; set; }
        public string ServiceName { get; set; }
        public string DeviceGroup { get; set; }
    }
}
