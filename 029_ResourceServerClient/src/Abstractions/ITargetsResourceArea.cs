/*
 * Contract for fetching target SVG markup by Guid, by a deprecated integer ident, or with a
 * fallback, plus listing every target as static resource contracts.
 */
using System;
using System.Threading.Tasks;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources;

namespace ResourceServer.Client.Abstractions
{
    public interface ITargetsResourceArea
    {
        Task<string> GetTargetSvgById(Guid id);
        Task<string> GetTargetSvgByIdOrFallback(Guid id);

        /// <summary>
        /// The false argument makes calls to these members a compiler warning rather than an error.
        /// </summary>
        [Obsolete("Deprecated method. Use Guid method instead.", false)]
        Task<string> GetTargetSvgByIdent(int ident);

        [Obsolete("Deprecated method. Use Guid method instead.", false)]
        Task<string> GetTargetSvgByIdentOrFallback(int ident);

        /// <summary>
        /// Retrieves a list of all targets on this shooting range
        /// </summary>
        Task<MultipleItemsResponse<StaticResourceContract>> GetTargets();
    }
}
