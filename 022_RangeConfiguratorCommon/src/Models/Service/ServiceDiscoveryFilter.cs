/*
 * Narrows service discovery by parent group name and service name.
 */
namespace RangeConfigurator.Common.Models.Service
{
    public class ServiceDiscoveryFilter
    {
        public string ParentGroupName { get; set; }
        public string ServiceName { get; set; }
    }
}
