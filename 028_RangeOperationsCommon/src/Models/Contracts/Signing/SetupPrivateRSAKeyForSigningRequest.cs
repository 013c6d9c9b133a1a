/*
 * Request carrying a private RSA key as PEM text.
 */
namespace RangeOperations.Common.Models.Contracts.Signing
{
    public class SetupPrivateRSAKeyForSigningRequest
    {
        public string PrivateKeyAsPEM { get; set; }
    }
}
