namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage
{
    /// <summary>
    ///     Class holding information for a group of sighting shots.
    /// </summary>
    public class SightingGroupData : GroupData
    {
        /// <summary>
        ///     How many competition shots the sighting series was shot after.
        /// </summary>
        public int AfterCompetitionShot { get; set; }
    }
}
