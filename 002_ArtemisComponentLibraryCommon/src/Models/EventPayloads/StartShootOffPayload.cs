/*
 * Defaults to one shoot-off shot with UsePreciseScoring off.
 */
namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class StartShootOffPayload
    {
        public int NumberOfShootOffShots { get; set; } = 1;
        public bool UsePreciseScoring { get; set; }
    }
}
