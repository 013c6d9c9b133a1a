/*
 * Result payload for an exercise sequence, holding a name, the per-exercise results and the user
 * session. All three start non-null, so callers can append results or read the session without
 * null checks.
 */
using Artemis.ComponentLibrary.Common.Models.ExerciseResults;
using Hephaistos.Common.ResultData;

namespace Artemis.ComponentLibrary.Common.Models
{
    public class ExerciseSequenceResultData : HephaistosComponentResultData
    {
        public string Name { get; set; } = string.Empty;

        public List<ExerciseResultData> ExerciseResults { get; set; } = new List<ExerciseResultData>();

        public UserSessionInformation UserSession { get; set; } = new UserSessionInformation();
    }
}
