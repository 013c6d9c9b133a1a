/*
 * Contracts for definition areas that return one item by Guid or all items, each with a fallback
 * variant. The two-type form adds key lookups returning TPairDefinition items, for example Guid
 * and name pairs, again with a default variant.
 */
using System;
using System.Threading.Tasks;
using ResourceServer.Common.Models;

namespace ResourceServer.Client.Abstractions
{
    public interface IGenericDefinitionResourceArea<TDefinition>
    {
        Task<SingleItemResponse<TDefinition>> First(Guid id);
        Task<SingleItemResponse<TDefinition>> FirstOrFallback(Guid id);
        Task<MultipleItemsResponse<TDefinition>> GetAll();
        Task<MultipleItemsResponse<TDefinition>> GetAllOrFallback();
    }
    public interface IGenericDefinitionResourceArea<TDefinition, TPairDefinition> : IGenericDefinitionResourceArea<TDefinition>
    {
        Task<MultipleItemsResponse<TPairDefinition>> GetDefinitionKeys();
        Task<MultipleItemsResponse<TPairDefinition>> GetDefinitionKeysOrDefault();
    }
}
