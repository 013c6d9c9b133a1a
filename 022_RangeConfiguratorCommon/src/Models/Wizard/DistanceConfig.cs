/*
 * Immutable pairing of a distance text with a count, fixed by the constructor and serialized under
 * the names distance and count.
 */
using System;
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Wizard
{
    [DataContract, Serializable]
    public class DistanceConfig
    {
        [DataMember(Name = "distance")]
        public string Distance { get; }

        [DataMember(Name = "count")]
        public int Count { get; }

        public DistanceConfig(string distance, int count)
        {
            Distance = distance;
            Count = count;
        }
    }
}
