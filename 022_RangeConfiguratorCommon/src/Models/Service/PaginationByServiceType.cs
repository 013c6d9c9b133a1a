/*
 * Page number for one service type; FilterByServiceNameViewModel keeps a list of these under
 * paginationByType.
 */
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Service
{
    [DataContract]
    [System.Serializable]
    public class PaginationByServiceType
    {
        [DataMember(Name = "serviceType")]
        public string ServiceType { get; set; }

        [DataMember(Name = "page")]
        public int Page { get; set; }
    }
}
