/*
 * Contract for a sequence of exercises built from a definition string. It offers a readiness flag,
 * an event for its change and a switch to the next exercise.
 */
using Hephaistos.Common.Interfaces;

namespace Artemis.ComponentLibrary.Common.Interfaces
{
    public interface IExerciseSequenceController : IHephaistosController
    {
        public event EventHandler NextExerciseReadyChanged;
        public bool IsReadyForNextExercise { get; }

        void SwitchToNextExercise();
        public void SetupSequence(string sequenceDefinition);
    }
}
