/*
 * Request naming a lane, a shot and a timestamp; when unset, the shot id is Guid.Empty and the
 * time is DateTimeOffset.MinValue.
 */
using System;

namespace RangeOperations.Common.Models
{
    public class SpecialShotDetectionRequest
    {
        public int Lane { get; set; }
        public Guid ShotId { get; set; } = Guid.Empty;
        public DateTimeOffset TimeStamp { get; set; } = DateTimeOffset.MinValue;
    }
}
