/*
 * One sort instruction: a service name, a string OrderBy key, and Asc, which is true for
 * ascending. A class with the same name and shape exists in the Service namespace.
 */
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Device
{
    [DataContract]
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
