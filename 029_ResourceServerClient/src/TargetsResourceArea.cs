/*
 * Fetches target pictures as SVG text from the resource server, looked up by Guid or by integer
 * ident, and lists all targets. The public lookups first filter out sentinel inputs and turn
 * idents into Guids through StaticResourceMappings. They then call GetTargetById, which checks the
 * generic cache before making an HTTP GET, deserializes the JSON reply, caches it and decodes its
 * byte content as UTF-8. The OrFallback variants run through SafelyExecute with a fallback string
 * instead of Execute.
 */
using Framework.Json.SystemText;
using ResourceServer.Client.Abstractions;
using ResourceServer.Client.Caching;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Mappings;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources;
using Microsoft.Extensions.Options;
using Serilog;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using ResourceServer.Common.Exceptions;

namespace ResourceServer.Client
{
    public class TargetsResourceArea : ResourceAreaBase, ITargetsResourceArea
    {
        /// <summary>
        /// Sentinel ident meaning no target; it is matched before any mapping lookup, so it never
        /// reaches the server.
        /// </summary>
        private const int UndefinedTargetIndent = -1;
        private JsonSerializerOptions _serializerOptions;

        /// <summary>
        /// The serializer options are kept for both the single-target and the target-list
        /// deserialization.
        /// </summary>
        public TargetsResourceArea(
            IGenericResourceCache genericResourceCache, 
            IHttpClientFactory httpClientFactory,
            IOptions<ResourceServerClientSettings> settings,
            IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler,
            JsonSerializerOptions serializerOptions) :
            base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
        {
            _serializerOptions = serializerOptions;
        }

        /// <summary>
        /// Cache misses go to the network, and a successful parse is written back to the cache, so
        /// repeated requests for the same guid string can skip the HTTP call.
        /// </summary>
        private Task<string> GetTargetById(string guidAsString)
        {
            return Execute(async () =>
            {
                var targetFromCache =
                        GenericResourceCache.GetFromCacheOrDefault<
                            TargetContentResponse, TargetsResourceArea>(
                                guidAsString);

                if (targetFromCache is null)
                {
                    // The path is appended to BaseUri's text by plain concatenation, so that text
                    // must end with a slash for the path to form a separate segment.
                    var getTargetUri = new Uri(
                        BaseUri?.ToString() +
                        "api/integration/v2/targets/" + guidAsString);

                    using var result =
                        await HttpClient.GetAsync(
                            getTargetUri);

                    // A non-success status returns the not-found fallback without caching
                    // anything, so a later call asks the server again.
                    if (!result.IsSuccessStatusCode)
                    {
                        Log.Information(
                            "The target picture with guid {targetGuid} is not available on Resource Server",
                            guidAsString);

                        return Fallbacks.TargetSvgTargetNotFound;
                    }

                    var targetResourceContentAsString = await result.Content.ReadAsStringAsync();

                    try
                    {
                        var targetResourceContent =
                            JsonSerializer.Deserialize<TargetContentResponse>(
                                targetResourceContentAsString,
                                _serializerOptions);

                        if (targetResourceContent is not null)
                        {
                            // The parsed response goes into the generic cache, passing both its Id
                            // and the requested guid string.
                            GenericResourceCache.AddOrUpdateResource<TargetContentResponse, TargetsResourceArea>(
                                targetResourceContent.Id,
                                targetResourceContent,
                                guidAsString);

                            var decodedString = Encoding.UTF8.GetString(targetResourceContent.Content);

                            return decodedString;
                        }

                    }
                    catch (Exception e)
                    {
                        Log.Error("TargetResourceArea JSON deserialize failed with: {Exception}", e);
                    }

                    // Reached when deserialization yields null or throws; the caller gets an empty
                    // string, not the not-found fallback, and nothing is cached.
                    return string.Empty;
                }

                // Cache hit: the stored bytes are decoded exactly like a fresh response.
                return Encoding.UTF8.GetString(targetFromCache.Content);
            });
        }

        public async Task<string> GetTargetSvgById(Guid id)
        {
            // Guid.Empty returns the fallback without touching the cache or the network.
            if (id.Equals(Guid.Empty))
            {
                return Fallbacks.TargetSvgByIdValueFallback;
            }

            // GetTargetById already runs its own body inside Execute, so this call nests one
            // Execute inside another.
            return await Execute(async () =>
            {
                return await GetTargetById(id.ToString());
            });
        }

        public async Task<string> GetTargetSvgByIdOrFallback(Guid id)
        {
            if (id.Equals(Guid.Empty))
            {
                return Fallbacks.TargetSvgByIdValueFallback;
            }

            // The same fallback string used for Guid.Empty is handed to SafelyExecute.
            return await SafelyExecute(() =>
            {
                return GetTargetById(id.ToString());
            }, Fallbacks.TargetSvgByIdValueFallback);
        }

        public async Task<string> GetTargetSvgByIdent(int ident)
        {
            if (ident == UndefinedTargetIndent)
            {
                return Fallbacks.TargetSvgByIdValueFallback;
            }

            // An ident with no mapping yields Guid.Empty, which is passed on as the all-zero Guid
            // string rather than being short-circuited.
            var targetGuid = GetMappedGuid(ident);

            return await Execute(async () =>
            {
                return await GetTargetById(targetGuid.ToString());
            });
        }

        public async Task<string> GetTargetSvgByIdentOrFallback(int ident)
        {
            if (ident == UndefinedTargetIndent)
            {
                return Fallbacks.TargetSvgByIdValueFallback;
            }

            var targetGuid = GetMappedGuid(ident);

            return await SafelyExecute(() =>
            {
                return GetTargetById(targetGuid.ToString());
            }, Fallbacks.TargetSvgByIdValueFallback);
        }

        public async Task<MultipleItemsResponse<StaticResourceContract>> GetTargets()
        {
            // The list bypasses the cache, and its status code is not checked before the body is
            // deserialized and wrapped by Build.
            var getTargetListUri = new Uri(BaseUri?.ToString() + "api/integration/target-list");

            using var result = await HttpClient.GetAsync(getTargetListUri);

            return MultipleItemsResponse<StaticResourceContract>.Build(
                JsonSerializer.Deserialize<IEnumerable<StaticResourceContract>>(
                    await result.Content.ReadAsStringAsync(),
                    _serializerOptions));
        }

        /// <summary>
        /// Example: if the mappings contain Id 7, ident 7 returns that entry's TargetId, while
        /// ident 8 returns Guid.Empty; with duplicate Ids, the first entry wins.
        /// </summary>
        private Guid GetMappedGuid(int ident)
        {
            var allMappings = StaticResourceMappings.Instance.GetTargetIntIdsMappings().ToList();

            if (allMappings.All(x => x.Id != ident))
            {
                return Guid.Empty;
            }

            return allMappings.First(x => x.Id == ident).TargetId;
        }
    }
}
