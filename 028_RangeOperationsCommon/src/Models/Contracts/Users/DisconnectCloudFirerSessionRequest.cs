/*
 * Request naming one session by its Guid.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.Users
{
    public class DisconnectCloudFirerSessionRequest
    {
        public Guid SessionId { get; set; }
    }
}
