/*
 * Lets a result report a sort name, its progress through the exercise and the exercise state.
 */
using Artemis.Common.TypeDefinitions;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces
{
    public interface IGeneralData
    {
        string GetSortName();
        ExerciseResultProgressState GetProgressState();
        ExerciseState GetExerciseState();

    }
}
