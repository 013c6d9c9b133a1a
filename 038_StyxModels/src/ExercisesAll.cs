/*
 * Wraps a status string and the ExerciseData that holds the count and the exercise array.
 */
namespace StyxModels
{
    public class ExercisesAll
    {
        public string status { get; set; }
        public ExerciseData data { get; set; }
    }
}
