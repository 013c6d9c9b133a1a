/*
 * A flat view of one service: name, type, address, device, update time and groups.
 * QueryElement<ServiceDetails> filters are written against these properties.
 */
using System;
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Service
{
    public class ServiceDetails
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string IpAddress { get; set; }

        public string DeviceMacAddress { get; set; }

        public DateTime LastUpdatedAt { get; set; }

        public IEnumerable<string> Groups { get; set; }
    }
}
