/*
 * Exposes a primary total and a primary average as decimal values.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces
{
    public interface IPrimaryTotal
    {
        decimal GetPrimaryTotal();
        decimal GetPrimaryAverage();
    }
}
