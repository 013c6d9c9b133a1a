/*
 * Filter input made of a search term, a group, a configuration, per-service page numbers, sort
 * orders and a page size. The DataMember names fix the camelCase keys these members take when a
 * DataContract-aware serializer reads or writes them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RangeConfigurator.Common.Models.Device
{
    [DataContract]
    [System.Serializable]
    public class FilterByTypeViewModel
    {
        [DataMember(Name = "searchTerm")]
        public string SearchTerm { get; set; }

        [DataMember(Name = "paginationByServiceNames")]
        public List<PaginationByServiceName> PaginationByServiceNames { get; set; }

        [DataMember(Name = "groupName")]
        public string GroupName { get; set; }

        [DataMember(Name = "configuration")]
        public string Configuration { get; set; }

        [DataMember(Name = "orderByServiceNames")]
        public List<OrderByServiceName> OrderByServiceNames { get; set; }

        [DataMember(Name = "numberOfItems")]
        public int NumberOfItems { get; set; }

        /// <summary>
        /// Defaults to an empty string rather than null, so it stays non-null unless a caller or
        /// deserializer assigns null.
        /// </summary>
        [DataMember(Name = "serviceName")]
        public string ServiceName { get; set; } = "";
    }
}
