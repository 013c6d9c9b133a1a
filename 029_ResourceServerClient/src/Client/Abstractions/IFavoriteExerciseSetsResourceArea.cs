using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources;
using System;
using System.Threading.Tasks;

namespace ResourceServer.Client.Client.Abstractions
{
    /// <summary>
    /// Provides to most recent item or fallback. Application has to handle the fallback.
    /// </summary>
    public interface IFavoriteExerciseSetsResourceArea
    {
        /// <summary>
        /// Gets to most recent item or fallback. Application has to handle the fallback.
        /// </summary>
        /// <returns></returns>
        Task<SingleItemResponse<FavoriteExerciseSet>> GetFavoriteExerciseSetForUser(string memberId, Guid OrganizationId);
    }
}
