namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage
{
    /// <summary>
    ///     Shoot-off shots data, extending GroupData with the group index for shoot-off groups
    /// </summary>
    public class ShootOffShotsData : GroupData
    {
        /// <summary>
        ///     The index of the competition group this shoot-off relates to
        /// </summary>
        public int GroupIndex { get; set; }

        /// <summary>
        /// Gets or sets whether shootoffshots should use precise scoring
        /// </summary>
        public bool UsePreciseScoring { get; set; }

        /// <summary>
        /// Gets or sets how many shots are required in the shootoff.
        /// </summary>
        public int ShootOffGroupSize { get; set; }
    }
}
