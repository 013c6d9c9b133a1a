/*
 * Request naming a lane and a shot, with a flag saying whether it was a cross shot.
 */
using System;

namespace RangeOperations.Common.Models
{
    public class SpecialShotRedeclaredAsOwnShotRequest
    {
        public int Lane { get; set; }
        public Guid ShotId { get; set; } = Guid.Empty;
        public bool WasCrossShot { get; set; }
    }
}
