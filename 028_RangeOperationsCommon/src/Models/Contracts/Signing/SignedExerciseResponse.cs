/*
 * Response with the signing time and a JWT string.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.Signing
{
    public class SignedExerciseResponse
    {
        public DateTimeOffset SignedAt { get; set; }

        public string Jwt { get; set; }
    }
}
