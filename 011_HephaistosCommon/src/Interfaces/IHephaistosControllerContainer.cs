/*
 * Controller that also sets up sub-controllers from filters and maps aliases to filters.
 */
using Hephaistos.Common.Models;

namespace Hephaistos.Common.Interfaces;

public interface IHephaistosControllerContainer : IHephaistosController
{
    void SetupSubControllers(List<string> subControllerFilters);
    void SetSubControllerMap(List<AliasToFilterModel> subControllerMapings);
}
