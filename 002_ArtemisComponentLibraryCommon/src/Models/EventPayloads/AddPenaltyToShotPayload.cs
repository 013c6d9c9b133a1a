/*
 * Names a shot by Guid and the penalty to attach to it.
 */
using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class AddPenaltyToShotPayload
    {
        public Guid ShotId { get; set; }
        public PenaltyModel Penalty { get; set; }
    }
}
