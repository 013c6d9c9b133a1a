/*
 * Response pairing a lane number with a timestamp that stays DateTimeOffset.MinValue unless set.
 */
using System;

namespace RangeOperations.Common.Models
{
    public class CheckDeclareCrossShotAsOwnShotResponse
    {
        public int Lane { get; set; }
        public DateTimeOffset TimeStamp { get; set; } = DateTimeOffset.MinValue;
    }
}
