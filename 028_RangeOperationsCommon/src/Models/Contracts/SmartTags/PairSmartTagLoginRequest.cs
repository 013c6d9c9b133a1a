/*
 * Request pairing a user Guid with a data string.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.SmartTags
{
    public class PairSmartTagLoginRequest
    {
        public Guid UserId { get; set; }

        public string Data { get; set; }
    }
}
