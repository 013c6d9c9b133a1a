/*
 * Gives the page number for one named service; FilterByTypeViewModel holds a list of these.
 */
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Device
{
    [DataContract]
    public class PaginationByServiceName
    {
        [DataMember(Name = "serviceName")]
        public string ServiceName { get; set; }

        [DataMember(Name = "page")]
        public int Page { get; set; }
    }
}
