/*
 * Data contract for the range setup wizard: manual lane settings, per-distance counts, missing
 * devices, the service name, an optional offset and optional grouping sizes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Wizard
{
    [DataContract, Serializable]
    public class WizardConfiguration
    {
        [DataMember(Name = "manualLaneConfiguration")]
        public List<LaneManualConfiguration> ManualLaneConfiguration { get; set; }

        [DataMember(Name = "distanceConfig")]
        public List<DistanceConfig> DistanceConfig { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so data contract serialization neither writes nor reads it,
        /// unlike DevicesMissing.
        /// </summary>
        public List<MissingDeviceConfig> MissingDevicesConfig { get; set; }


        [DataMember(Name = "serviceName")]
        public string ServiceName { get; set; }

        [DataMember(Name = "offset")]
        public int? Offset { get; set; }

        /// <summary>
        /// Serialized as size; the array below uses sizes.
        /// </summary>
        [DataMember(Name = "size")]
        public int? GroupingLaneSize { get; set; }

        [DataMember(Name = "sizes")]
        public int[] GroupingLaneSizes { get; set; }

        [DataMember(Name = "devicesMissing")]
        public List<MissingDevice> DevicesMissing { get; set; }
    }
}
