/*
 * Response listing one lane's firing devices and its target devices, grouped under string keys.
 */
using RangeDevices.Common.DeviceInterfaces;
using System.Collections.Generic;

namespace RangeOperations.Common.Models
{
    public class RangeLaneDeviceResponse
    {
        public int Lane { get; set; }

        public List<IRangeDevice> FiringDevices { get; set; }
        public Dictionary<string, List<IRangeDevice>> TargetDevices { get; set; }
    }
}
