/*
 * Declares the three awaitable reads a caller gets from the range configurator service: warnings
 * and errors as a counted list, range information, and lanes with distances.
 */
using System.Threading.Tasks;
using RangeConfigurator.Common.Models;
using RangeConfigurator.Common.Models.Pagination;
using RangeConfigurator.Common.Models.RangeInformationClient;
using RangeConfigurator.Common.Models.Service;

namespace RangeConfigurator.RangeInformationClient
{
    public interface IRangeInformationClient
    {
        public Task<ItemListWithTotal<Service>> GetWarningAndErrors();
        
        public Task<RangeInformation> GetRangeInformation();
        public Task<LanesDistances> GetLanesAndDistances();
    }
}
