/*
 * Holds the fields shared by team views: rank, name, total and remarks as display strings, plus
 * the team's exercise state. Single- and multi-stage team views derive from it.
 */
using Artemis.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.Generic
{
    public class TeamGenericViewData
    {
        public string Rank { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public string Total { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to NoExercise until a state is reported.
        /// </summary>
        public ExerciseState ExerciseState { get; set; } = ExerciseState.NoExercise;

        public string Remarks { get; set; } = string.Empty;
    }
}
