namespace Artemis.ComponentLibrary.Common.Models
{
    /// <summary>
    /// Contains information about how many shots must be taken over a flexible exercise
    /// </summary>
    public sealed class FlexibleExerciseShotCount
    {
        /// <summary>
        /// Exercise id on which the shot count shall be applied
        /// </summary>
        public Guid ExerciseId { get; set; }

        /// <summary>
        /// Number of shots to take over the exercise
        /// </summary>
        /// <remarks>
        /// Shall be a positive integer
        /// </remarks>
        public int ShotCount { get; set; }

        /// <summary>
        /// Appendix to the exercise name to distinguish between multiple flexible exercises with different shot counts
        /// </summary>
        /// <remarks>
        /// Content is free to decide - must be unique over the whole competition and no content is also possible
        /// </remarks>
        public string MenuAppendix { get; set; } = string.Empty;
    }
}
