/*
 * Declares one asynchronous query that returns Service items wrapped in an ItemListWithTotal.
 */
using RangeConfigurator.Common.Models.Pagination;
using RangeConfigurator.Common.Models.Service;
using System.Threading.Tasks;

namespace RangeConfigurator.Common.Models
{
    public interface IWarningsDiscovery
    {
        Task<ItemListWithTotal<Service.Service>> DiscoverWarnings();
    }
}
