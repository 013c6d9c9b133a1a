/*
 * Response holding generations as raw strings; the constructor starts the list empty, so it is
 * non-null after construction.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class ExerciseHistoryRecoveryResponse
    {
        public ExerciseHistoryRecoveryResponse()
        {
            Generations = new List<string>();
        }

        public List<string> Generations { get; set; }
    }
}
