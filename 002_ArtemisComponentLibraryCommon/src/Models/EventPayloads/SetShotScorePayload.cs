/*
 * Names a shot by Guid and gives the decimal score value for it.
 */
using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class SetShotScorePayload
    {
        public Guid ShotId { get; set; }
        public decimal ScoreValue { get; set; }
    }
}
