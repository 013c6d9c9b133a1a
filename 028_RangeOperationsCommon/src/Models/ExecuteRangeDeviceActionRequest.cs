/*
 * Request naming lanes, a device description and type, and maintenance function parameters; the
 * lane list has no default and stays null until set.
 */
using System.Collections.Generic;
using RangeDevices.Common.Functions;

namespace RangeOperations.Common.Models
{
    public class ExecuteRangeDeviceActionRequest
    {
        public List<int> Lanes { get; set; }
        public string DeviceDescription { get; set; }
        public DeviceType DeviceType { get; set; }
        public MaintenanceFunctionParameters Parameter { get; set; }
    }
}
