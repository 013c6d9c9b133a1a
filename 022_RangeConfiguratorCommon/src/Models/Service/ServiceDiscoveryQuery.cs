/*
 * Pairs a QueryElement over ServiceDetails with a parent group name.
 */
using RangeConfigurator.Common.Models.Query;

namespace RangeConfigurator.Common.Models.Service
{
    public class ServiceDiscoveryQuery
    {
        public QueryElement<ServiceDetails> QueryElement { get; set; }
        public string ParentGroupName { get; set; }
    }
}
