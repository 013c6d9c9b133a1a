/*
 * Warnings discovery that reports nothing: it returns an already completed task holding a newly
 * constructed ItemListWithTotal with no items added.
 */
using RangeConfigurator.Common.Models.Pagination;
using RangeConfigurator.Common.Models.Service;
using System.Threading.Tasks;
namespace RangeConfigurator.Common.Models
{
    public class EmptyWarningsDiscovery : IWarningsDiscovery
    {
        public Task<ItemListWithTotal<RangeConfigurator.Common.Models.Service.Service>> DiscoverWarnings() => Task.FromResult(new ItemListWithTotal<RangeConfigurator.Common.Models.Service.Service>());

    }
}
