/*
 * Response pairing a session exercise record with a separate raw data string.
 */
namespace RangeOperations.Common.Models.Contracts
{
    public class ExerciseResponse
    {
        public SessionExerciseResponse SessionExercise { get; set; }
        public string Data { get; set; }
    }
}
