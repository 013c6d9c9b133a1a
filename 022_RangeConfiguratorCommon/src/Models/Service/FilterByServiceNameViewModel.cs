/*
 * Filter input made of a search term, a group, a configuration, per-type page numbers, sort orders
 * and a page size. The DataMember names, such as paginationByType and orderByType, fix the
 * serialized key names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Service
{
    [DataContract]
    [System.Serializable]
    public class FilterByServiceNameViewModel
    {
        [DataMember(Name = "searchTerm")]
        public string SearchTerm { get; set; }

        [DataMember(Name = "paginationByType")]
        public List<PaginationByServiceType> PaginationByType { get; set; }

        [DataMember(Name = "groupName")]
        public string GroupName { get; set; }

        [DataMember(Name = "configuration")]
        public string Configuration { get; set; }

        [DataMember(Name = "orderByType")]
        public List<OrderByServiceName> OrderByType { get; set; }

        [DataMember(Name = "numberOfItems")]
        public int NumberOfItems { get; set; }
    }
}
