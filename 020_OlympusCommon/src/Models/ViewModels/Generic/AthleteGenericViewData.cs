/*
 * Holds the result fields shared by every athlete view, with rank and total kept as display
 * strings. Relay starts at 1, the exercise state at NoExercise, and both Guid ids at Guid.Empty
 * until set.
 */
using System;
using Artemis.Common.DataModels;
using Artemis.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.Generic
{
    public class AthleteGenericViewData
    {
        public UserDataModel? UserDataModel { get; set; }

        public int Lane { get; set; }

        public string Rank { get; set; } = string.Empty;

        public Guid ExerciseId { get; set; } = Guid.Empty;

        public Guid AssignmentId { get; set; } = Guid.Empty;

        public string TotalString { get; set; } = string.Empty;

        public int Relay { get; set; } = 1;

        public ExerciseState ExerciseState { get; set; } = ExerciseState.NoExercise;

        public string Remarks { get; set; } = string.Empty;
    }
}
