/*
 * Contract that checks exercise result data for a pass, with a setter for the number of rounds.
 */
using Artemis.ComponentLibrary.Common.Models.ExerciseResults;
using Hephaistos.Common.Interfaces;

namespace Artemis.ComponentLibrary.Common.Interfaces
{
    public interface IPassValidator : IHephaistosComponent
    {
        public void CheckExerciseResult(ExerciseResultData exerciseResultData);
        public void SetNumberOfRounds(int numberOfRounds);
    }

}
