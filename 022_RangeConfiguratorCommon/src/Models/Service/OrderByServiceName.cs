/*
 * Sort instruction for one service: an OrderBy key, and Asc, which is true for ascending. It has
 * the same shape as the Device namespace class but is also marked Serializable.
 */
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Service
{
    [DataContract]
    [System.Serializable]
    public class OrderByServiceName
    {
        [DataMember(Name = "serviceName")]
        public string ServiceName { get; set; }

        [DataMember(Name = "orderBy")]
        public string OrderBy { get; set; }

        [DataMember(Name = "asc")]
        public bool Asc { get; set; }
    }
}
