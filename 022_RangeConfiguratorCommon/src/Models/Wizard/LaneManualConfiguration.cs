/*
 * Serializable settings for one lane configured by hand: its distance text, its position and its
 * number of groups, under camelCase member names.
 */
using System;
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Wizard
{
    [DataContract, Serializable]
    public class LaneManualConfiguration
    {
        [DataMember(Name = "distance")]
        public string Distance { get; set; }

        [DataMember(Name = "position")]
        public int Position { get; set; }

        [DataMember(Name = "numberOfGroups")]
        public int NumberOfGroups { get; set; }
    }
}
