/*
 * Records a distance with its positions as one text; Positions is serialized under the singular
 * name position.
 */
using System;
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Wizard
{
    [DataContract, Serializable]
    public class MissingDevice
    {
        [DataMember(Name = "distance")]
        public string Distance { get; set; }

        [DataMember(Name = "position")]
        public string Positions { get; set; }
    }
}
