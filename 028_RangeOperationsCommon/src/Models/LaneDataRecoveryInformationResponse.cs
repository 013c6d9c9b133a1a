/*
 * Response with optional user session information, exercise result data and lane settings, any of
 * which may be null.
 */
using Artemis.ComponentLibrary.Common.Models;

namespace RangeOperations.Common.Models
{
    public class LaneDataRecoveryInformationResponse
    {
        public UserSessionInformation? UserSessionInformation { get; set; }

        public string? ExerciseResultData { get; set; }

        public string? LaneSettings { get; set; }
    }
}
