/*
 * Declares asynchronous lookups over services and named groups, and extends IDeviceIndexResolver
 * so one implementation also evaluates a device index. Service queries take an
 * IServiceNamingConvention and return ServiceDetails, while group queries take a name prefix and
 * return group names.
 */
using RangeConfigurator.Common.Models.Service;
using RangeConfigurator.Common.ServiceNamingConventions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RangeConfigurator.Common.Models
{
    public interface IServiceAndTopologyDiscovery : IDeviceIndexResolver
    {
        Task<ServiceDetails> DiscoverParentService(IServiceNamingConvention serviceNamingConvention);
        Task<IEnumerable<ServiceDetails>> DiscoverChildServices(IServiceNamingConvention serviceNamingConvention);
        Task<IEnumerable<ServiceDetails>> DiscoverAllServices(IServiceNamingConvention serviceNamingConvention);
        Task<int> EvaluateTopologyPositionOfServiceInOwnGroups(IServiceNamingConvention serviceNamingConvention);
        /// <summary>
        /// The false default for includeServiceAndDeviceGroups is bound at each call site, so
        /// callers that omit the argument always pass false.
        /// </summary>
        Task<IEnumerable<string>> DiscoverOwnChildGroups(string groupNamePrefix, bool includeServiceAndDeviceGroups = false);
        Task<IEnumerable<string>> DiscoverChildGroups(string parentGroupName, string groupNamePrefix, bool includeServiceAndDeviceGroups = false);
        Task<IEnumerable<string>> DiscoverAllGroups(string groupNamePrefix, bool includeServiceAndDeviceGroups = false);
        Task<IEnumerable<string>> GetAllConfiguredGroupNames();
        Task<IEnumerable<ServiceDetails>> GetAllServicesForGroup(string groupName);

    }
}
