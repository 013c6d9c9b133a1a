/*
 * Reports the inner-ten count and whether the result counts inner tens at all.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces
{
    public interface IInnertens
    {
        public int GetNrOfInnertens();
        public bool UsesInnertens();
    }
}
