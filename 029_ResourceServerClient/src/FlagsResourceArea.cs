/*
 * Fetches flag images by flag id or by nation, caches each response in the shared generic cache,
 * and adds base64 and fallback wrappers on top. GetFlagByNation is the core path: a cache lookup
 * by nation, then an HTTP GET on the v2 endpoint, then a cache store keyed by the response Id plus
 * the nation. GetFlagBase64StringByNation encodes those bytes. The OrFallback and OrEmpty variants
 * share one private helper that handles empty nations itself and otherwise passes the call to
 * SafelyExecute with either the default flag string or an empty string. GenerateFlagUrl only
 * builds a link and sends no request.
 */
using Microsoft.Extensions.Options;
using ResourceServer.Client.Abstractions;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using FlagContentResponse = ResourceServer.Common.Models.Resources.TargetContentResponse;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models.Resources;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using ResourceServer.Client.Caching;

namespace ResourceServer.Client
{
    public class FlagsResourceArea : ResourceAreaBase, IFlagsResourceArea
    {
        #region Ctor
        private JsonSerializerOptions _serializerOptions;
        public FlagsResourceArea(IGenericResourceCache genericResourceCache,
            IHttpClientFactory httpClientFactory,
            IOptions<ResourceServerClientSettings> settings,
            IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler,
            JsonSerializerOptions serializerOptions) : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
        {
            _serializerOptions = serializerOptions;
        }
        #endregion

        #region FlagEndpoints
        /// <summary>
        /// Three different endpoints: the plain flags path is only used to build links, v2 serves
        /// nation lookups, and v1 flag-resource serves id lookups.
        /// </summary>
        private static readonly string flagContentUrl = $@"api/integration/flags/";
        private static readonly string flagResponseUrl = $@"api/integration/v2/flags/";
        private static readonly string flagbyIdResponseUrl = $@"api/integration/v1/flag-resource/";
        #endregion

        #region GetFlag
        public Task<byte[]> GetFlagByFlagId(Guid flagId) =>
            Execute(async () =>
            {
                // The cache is looked up by the Guid alone, matching the store below, which passes
                // no nation key.
                var flagResponse = GenericResourceCache.GetFromCacheOrDefault<FlagContentResponse, FlagsResourceArea>(flagId);

                if (flagResponse == null)
                {
                    var endpointAddress = new Uri(@$"{BaseUri}{flagbyIdResponseUrl}{flagId}");

                    using (var response = await HttpClient.GetAsync(endpointAddress))
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            // Thrown inside Execute, so whatever the base wrapper does with
                            // failures applies here.
                            throw new ResourceNotFoundException($"Flag for id \"{flagId}\" not found");
                        }

                        var flagResponseValue = JsonSerializer.Deserialize<FlagContentResponse>(await response.Content.ReadAsStringAsync(), _serializerOptions);
                        GenericResourceCache.AddOrUpdateResource<FlagContentResponse, FlagsResourceArea>(flagResponseValue.Id, flagResponseValue);

                        return flagResponseValue.Content;
                    }
                }

                return flagResponse.Content;
            });

        public Task<byte[]> GetFlagByNation(string nation) =>
        Execute(async () =>
        {
            var flagResponse = GenericResourceCache.GetFromCacheOrDefault<FlagContentResponse, FlagsResourceArea>(nation);
            if (flagResponse == null)
            {
                var endpointAddress = new Uri($"{BaseUri}{flagResponseUrl}{nation}");

                using (var response = await HttpClient.GetAsync(endpointAddress))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new ResourceNotFoundException($"Flag for nation \"{nation}\" not found");
                    }

                    var flagResponseValue = JsonSerializer.Deserialize<FlagContentResponse>(await response.Content.ReadAsStringAsync(), _serializerOptions);
                    // Passing the nation as an extra key lets the lookup at the start of this
                    // method find the entry on the next call for the same nation.
                    GenericResourceCache.AddOrUpdateResource<FlagContentResponse, FlagsResourceArea>(flagResponseValue.Id, flagResponseValue, nation);
                    return flagResponseValue.Content;
                }
            }
            else
                return flagResponse.Content;
        });

        /// <summary>
        /// Not wrapped in Execute or SafelyExecute itself: exceptions from GetFlagByNation reach
        /// the caller, and null content makes Convert.ToBase64String throw ArgumentNullException.
        /// </summary>
        public async Task<string> GetFlagBase64StringByNation(string nation)
        {
            var imageBytes = await GetFlagByNation(nation);
            var stringFlag = Convert.ToBase64String(imageBytes);

            return stringFlag;
        }
        /// <summary> Tries to get the flags' base64 encoded string. Otherwise falling back to the default nation flag.
        /// <para/>
        /// If an empty nation string is passed, the fallback value is returned directly.
        /// </summary> 
        public async Task<string> GetFlagBase64StringByNationOrFallback(string nation)
            => await GetFlagBase64StringFallbackOrEmpty(nation, false);
        /// <summary> Tries to get the flags' base64 encoded string. Otherwise falling back to an empty string.
        /// <para/>
        /// If an empty nation string is passed, an empty string is returned directly.
        /// </summary> 
        public async Task<string> GetFlagBase64StringByNationOrEmtpy(string nation)
            => await GetFlagBase64StringFallbackOrEmpty(nation, true);

        /// <summary>
        /// fallbackEmpty picks the fallback: true gives "", and false gives the default flag
        /// string. For example, nation "" with false returns
        /// Fallbacks.FlagBase64StringNationFallback without any request.
        /// </summary>
        private async Task<string> GetFlagBase64StringFallbackOrEmpty(string nation, bool fallbackEmpty)
        {
            if (string.IsNullOrEmpty(nation))
                // The getter for the null value is fast, so we can directly return the result
                return fallbackEmpty ? string.Empty : Fallbacks.FlagBase64StringNationFallback;

            // The fallback argument is evaluated before the call, whether or not it ends up being
            // used.
            return await SafelyExecute(() => GetFlagBase64StringByNation(nation), fallbackEmpty ? string.Empty : Fallbacks.FlagBase64StringNationFallback);
        }
        /// <summary>
        /// The byte fallback is decoded from base64 on every call, because the property is read
        /// eagerly as an argument.
        /// </summary>
        public Task<byte[]> GetFlagByNationOrFallback(string nation) => SafelyExecute(() => GetFlagByNation(nation), Fallbacks.FlagByNationValueFallback);

        #endregion

        /// <summary>
        /// Only string concatenation: the nation is appended unescaped after BaseUri and the plain
        /// flags path, and nothing checks that the flag exists.
        /// </summary>
        public string GenerateFlagUrl(string nation)
        {
            return $@"{BaseUri}{flagContentUrl}{nation}";
        }
    }
}
