/*
 * Response holding session exercise records plus a TotalCount that is set independently and need
 * not equal the list's length.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class GetAllSessionExercisesResponse
    {
        public GetAllSessionExercisesResponse()
        {
            SessionExercises = new List<SessionExerciseResponse>();
        }

        public List<SessionExerciseResponse> SessionExercises { get; set; }

        public int TotalCount { get; set; }
    }
}
