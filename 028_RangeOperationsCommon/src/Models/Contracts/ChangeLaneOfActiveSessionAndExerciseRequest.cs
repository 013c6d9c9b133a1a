/*
 * Request holding a source lane number and a destination lane number.
 */
namespace RangeOperations.Common.Models.Contracts
{
    public class ChangeLaneOfActiveSessionAndExerciseRequest
    {
        public int FromLane { get; set; }

        public int ToLane { get; set; }
    }
}
