/*
 * Holds one stage of a multi-stage result: its sighting and competition groups, shoot-off shots,
 * totals and state. The numeric and string totals are kept side by side, and index 0 of each
 * string list is what the multi-stage formatters print.
 */
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage;
using System;
using System.Collections.Generic;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfMultiStage
{
    public class StageResultData
    {
        public List<GroupData> CompetitionGroups { get; set; } = new List<GroupData>();
        public List<ShootOffShotsData> ShootOffShots { get; set; } = new List<ShootOffShotsData>();
        public int NrOfCompetitionShots { get; set; }
        public List<SightingGroupData> SightingShots { get; set; } = new List<SightingGroupData>();
        public string StageName { get; set; } = string.Empty;
        public List<List<decimal>> GroupTotals { get; set; } = new List<List<decimal>>();
        public List<List<string>> GroupTotalStrings { get; set; } = new List<List<string>>();
        public List<decimal> StageTotals { get; set; } = new List<decimal>();
        public List<string> StageTotalStrings { get; set; } = new List<string>();
        public Guid CurrentTargetPictureId { get; set; } = Guid.Empty;
        /// <summary>
        /// Starts as NoExercise; the multi-stage readable text uses this value, not the exercise
        /// state, to choose between sighting and competition shots.
        /// </summary>
        public ExerciseState StageState { get; set; } = ExerciseState.NoExercise;
    }
}
