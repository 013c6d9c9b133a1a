using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources.ScoreMethods;
using ResourceServer.Common.Models.Resources;
using System;
using System.Threading.Tasks;

namespace ResourceServer.Client.Client.Implementations
{
    /// <summary>
    /// Provides operations on score methods.
    /// </summary>
    public interface IScoreMethodsResourceArea
    {
        /// <summary>
        /// Gets all existing score methods.
        /// </summary>
        /// <returns></returns>
        Task<MultipleItemsResponse<ScoreMethodLookupModel>> GetScoreMethods(Guid targetId);
    }
}
