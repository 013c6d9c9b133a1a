/*
 * Until set, the id is Guid.Empty, ShotNumber is 0 and FromSpecialEvent is false.
 */
using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class AddShotAtPositionPayload
    {
        public Guid SpecialEventOrShotId { get; set; } = Guid.Empty;
        public int ShotNumber { get; set; } = 0;
        public bool FromSpecialEvent { get; set; }
    }
}
