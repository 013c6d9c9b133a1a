namespace Artemis.ComponentLibrary.Common.Models
{
    /// <summary>
    /// Defines how many shots are to be taken over flexible exercises
    /// </summary>
    public sealed class FlexibleExercisesShotCountDefinitions
    {
        /// <summary>
        /// Flexible exercise definitions to apply
        /// </summary>
        public List<FlexibleExerciseShotCount> ExerciseShotCounts { get; set; } = new List<FlexibleExerciseShotCount>();
    }
}
