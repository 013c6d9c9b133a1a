/*
 * Immutable record of one missing device slot, a distance text plus an integer position, fixed by
 * the constructor and serialized as distance and position.
 */
using System;
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Wizard
{
    [DataContract, Serializable]
    public class MissingDeviceConfig
    {
        [DataMember(Name = "distance")]
        public string Distance { get; }

        [DataMember(Name = "position")]
        public int Position { get; }

        public MissingDeviceConfig(string distance, int position)
        {
            Distance = distance;
            Position = position;
        }
    }
}
