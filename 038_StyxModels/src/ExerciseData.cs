/*
 * Pairs a count with an array of Exercise records; nothing here keeps totalCount equal to the
 * array's length.
 */
namespace StyxModels
{
    public class ExerciseData
    {
        public int totalCount { get; set; }
        public Exercise[] exercises { get; set; }
    }
}
