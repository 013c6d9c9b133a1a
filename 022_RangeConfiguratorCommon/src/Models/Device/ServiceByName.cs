/*
 * Wraps a list of Device objects; it is separate from the Service namespace class of the same
 * name.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Device
{
    public class ServiceByName
    {
        public List<Device> Devices { get; set; }
    }
}
