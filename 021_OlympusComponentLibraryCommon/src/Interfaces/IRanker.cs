/*
 * Turns ranking data of any type, plus the sub-event state, into rank code data.
 */
using Olympus.ComponentLibrary.Common.Models.RankingData;
using Olympus.Common.TypeDefinitions;

namespace Olympus.ComponentLibrary.Common.Interfaces
{
    public interface IRanker
    {
        RankCodeData GenerateRankCodeData(object rankingData, SubEventState subEventState);
    }
}
