/*
 * Carries exercise results as strings, starting as an empty list.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.Competitions;

public class RankingResponse {
    public List<string> ExerciseResults { get; set; } = new List<string>();
}
