/*
 * Groups a service's warnings with the service name and the MAC address of its device.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Service
{
    public class MQTTServiceWarningData
    {
        public string MacAddress { get; set; }

        public string ServiceName { get; set; }

        public List<ServiceWarning> ServiceWarnings { get; set; }
    }
}
