/*
 * Pairs raw exercise result data with an active connection definition string.
 */
namespace RangeOperations.Common.Models
{
    public class ExerciseDataWithActiveConnection
    {
        public string ExerciseResultDataRaw { get; set; }

        public string ActiveConnectionDefinition { get; set; }
    }
}
