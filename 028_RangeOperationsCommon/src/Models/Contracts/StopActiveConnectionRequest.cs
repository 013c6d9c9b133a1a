/*
 * Request naming an exercise by id and a lane by number.
 */
using System;

namespace RangeOperations.Common.Models.Contracts
{
    public class StopActiveConnectionRequest
    {
        public Guid ExerciseId { get; set; }
        public int Lane { get; set; }
    }
}
