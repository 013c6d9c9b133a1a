/*
 * Calls the service's exercise result signing endpoints over HTTP: a GET fetches a signed result
 * for an exercise id and deserializes it, and a POST sends a PEM private key as JSON. Each use of
 * the HttpClient property gets a new client from the factory with the configured base address, so
 * both methods use relative paths. Any non-success status becomes a plain Exception with a fixed
 * message, and the response body is not read then.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Framework.Json.SystemText;
using Microsoft.Extensions.Options;
using RangeOperations.Common.Models.Contracts.Signing;
using RangeOperations.Client.ProjectSettings;

namespace RangeOperations.Client.Signing
{
    public class ExerciseResultSigningClient(
        IHttpClientFactory clientFactory,
        IOptions<RangeOperationsClientSettings> settings)
        : IExerciseResultSigningClient
    {
        private readonly IHttpClientFactory _httpClientFactory = clientFactory;
        /// <summary>
        /// Parsed once at construction; a relative or malformed RangeOperationsUrl throws here.
        /// </summary>
        protected readonly Uri BaseUri = new(settings.Value.RangeOperationsUrl);

        protected HttpClient HttpClient
        {
            get
            {
                // A fresh client per access; the factory manages the underlying handlers.
                HttpClient client = _httpClientFactory.CreateClient();
                client.BaseAddress = BaseUri;
                return client;
            }
        }

        public async Task<SignedExerciseResponse> GetSignedExerciseResult(Guid exerciseId)
        {
            using var result = await HttpClient.GetAsync($"/api/v1/exerciseresultsigning/get-signed-exercise-result/{exerciseId}");
            if (!result.IsSuccessStatusCode)
            {
                throw new Exception("Error while getting signed exercise result");
            }

            // JsonSerializer.Deserialize returns null when the body is the JSON literal null.
            return JsonSerializer.Deserialize<SignedExerciseResponse>(await result.Content.ReadAsStringAsync(),
                SystemTextOptions.Options);
        }

        public async Task SetupPrivateRSAKeyForSigning(string privateKeyInPemFormat)
        {
            var request = new SetupPrivateRSAKeyForSigningRequest { PrivateKeyAsPEM = privateKeyInPemFormat };
            var requestUriPath = $"/api/v1/exerciseresultsigning/setup-private-rsakey-for-signing";
            using var response = await HttpClient.PostAsync(requestUriPath, new StringContent(
                JsonSerializer.Serialize(request, SystemTextOptions.Options), System.Text.Encoding.UTF8,
                "application/json"));
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception("Error while setting up private key for signing");
            }
        }
    }
}
