/*
 * Fetches the database size and the health status from the resource server over the base class's
 * HttpClient and deserializes the JSON with the injected System.Text.Json options. Both calls run
 * inside the base class's Execute wrapper. GetDbSizeOrDefault hands GetDbSize to SafelyExecute
 * together with Fallbacks.DbSizeResponseFallback.
 */
using Newtonsoft.Json;
using ResourceServer.Client.Abstractions;
using ResourceServer.Client.Caching;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace ResourceServer.Client
{
    public class CoreResourceArea : ResourceAreaBase, ICoreResourcesArea
    {
        #region Ctor
        private System.Text.Json.JsonSerializerOptions _serializerOptions;
        public CoreResourceArea(
            IGenericResourceCache genericResourceCache,
            IHttpClientFactory httpClientFactory,
            Microsoft.Extensions.Options.IOptions<ResourceServerClientSettings> settings,
            IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler,
            System.Text.Json.JsonSerializerOptions serializerOptions) : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
        {
            _serializerOptions = serializerOptions;
        }
        #endregion

        #region Methods
        public Task<GetDbSizeResponse> GetDbSize() =>
            Execute(async () =>
            {
                using (var dbSizeResponse = await HttpClient.GetAsync("api/integration/db-size"))
                {
                    // A non-success status becomes a ResourceNotFoundException, so an error body
                    // is never deserialized as a size response.
                    if (!dbSizeResponse.IsSuccessStatusCode)
                        throw new ResourceNotFoundException("Could not get db size");
                    return System.Text.Json.JsonSerializer.Deserialize<GetDbSizeResponse>(await dbSizeResponse.Content.ReadAsStringAsync(), _serializerOptions);
                }
            });


        /// <summary>
        /// The fallback value is null, so callers of this variant must be ready for a null
        /// response.
        /// </summary>
        public Task<GetDbSizeResponse> GetDbSizeOrDefault() => SafelyExecute(GetDbSize, Fallbacks.DbSizeResponseFallback);

        public Task<ResourceServer.Client.Models.HealthCheckResponse> HealthCheck() =>
            Execute(async () =>
            {
                // Unlike GetDbSize, the status code is not checked: whatever body comes back is
                // deserialized, and a non-JSON error body makes Deserialize throw.
                using (var response = await HttpClient.GetAsync("health-check"))
                {
                    return System.Text.Json.JsonSerializer.Deserialize<ResourceServer.Client.Models.HealthCheckResponse>(await response.Content.ReadAsStringAsync(), _serializerOptions);
                }
            });

        #endregion
    }
}
