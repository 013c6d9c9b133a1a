/*
 * Request pairing a Guid id with a secret string.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.SmartTags
{
    public class IssueSmartTagLoginRequest
    {
        public Guid Id { get; set; }

        public string Secret { get; set; }
    }
}
