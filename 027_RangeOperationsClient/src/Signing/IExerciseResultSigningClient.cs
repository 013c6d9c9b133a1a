/*
 * Declares the signing calls ExerciseResultSigningClient makes: fetching a signed exercise result
 * and installing a PEM private key.
 */
using System.Threading.Tasks;
using System;
using RangeOperations.Common.Models.Contracts.Signing;

namespace RangeOperations.Client.Signing
{
    public interface IExerciseResultSigningClient
    {
        Task<SignedExerciseResponse> GetSignedExerciseResult(Guid exerciseId);
        Task SetupPrivateRSAKeyForSigning(string privateKeyInPemFormat);
    }
}
