/*
 * Gives the series count and the primary total of each series.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces
{
public interface ISeriesTotals
    {
        public int GetTotalNumberOfSeries();
        List<decimal> GetSeriesPrimaryTotals();

    }
}
