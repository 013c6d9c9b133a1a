/*
 * Returns a language's custom translations as a string dictionary. It reads the shared generic
 * cache first and asks the server only on a miss. Both the cached and the fetched contract hold
 * the translations as a JSON string, which is deserialized a second time into the dictionary. A
 * fetched contract is stored under its Id and its language identifier, so later calls for that
 * language are served from the cache until the entry is invalidated.
 */
using Microsoft.Extensions.Options;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models.Resources;
using Serilog;
using System;
using System.Net.Http;
using System.Text.Json;
using ResourceServer.Client.Client.Abstractions;
using System.Collections.Generic;
using System.Threading.Tasks;
using ResourceServer.Client.Caching;

namespace ResourceServer.Client
{
    public class CustomTranslationsResourceArea : ResourceAreaBase, ICustomTranslationsResourceArea
    {
        #region Ctor
        private readonly JsonSerializerOptions _serializerOptions;
        public CustomTranslationsResourceArea(IGenericResourceCache genericResourceCache,
            IHttpClientFactory httpClientFactory,
            IOptions<ResourceServerClientSettings> settings,
            IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler,
            JsonSerializerOptions serializerOptions)
            : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
        {
            _serializerOptions = serializerOptions;
        }
        #endregion

        #region Methods
        public Task<Dictionary<string, string>> GetCustomTranslations(string languageIdentifier) =>
            Execute(async () =>
            {
                // The lookup key is the language identifier string, matching the extra key passed
                // to AddOrUpdateResource below.
                var cachedCustomTranslationsResponse = GenericResourceCache.GetFromCacheOrDefault<CustomTranslationsContract, CustomTranslationsResourceArea>(languageIdentifier);
                if (cachedCustomTranslationsResponse != null)
                    return JsonSerializer.Deserialize<Dictionary<string, string>>(cachedCustomTranslationsResponse.Translations, _serializerOptions);

                // The identifier is inserted without escaping; for "de" the path ends in
                // "api/integration/custom-translations/de".
                var endpointAddress = new Uri($"{BaseUri}{$"api/integration/custom-translations/{languageIdentifier}"}");
                using (var response = await HttpClient.GetAsync(endpointAddress))
                {
                    if (!response.IsSuccessStatusCode)
                        throw new ResourceNotFoundException($"Custom translations for language '{languageIdentifier}' not found!");

                    var responseString = await response.Content.ReadAsStringAsync();

                    // From here on, failures such as malformed JSON, or a literal null body that
                    // throws on .Id, are logged and the method returns null instead of throwing. A
                    // bad status code has already thrown above.
                    try
                    {
                        var customTranslationsResponse = JsonSerializer.Deserialize<CustomTranslationsContract>(responseString, _serializerOptions);
                        // The contract is cached before its Translations string is parsed.
                        GenericResourceCache.AddOrUpdateResource<CustomTranslationsContract, CustomTranslationsResourceArea>(customTranslationsResponse.Id, customTranslationsResponse, customTranslationsResponse.LanguageIdentifier);

                        return JsonSerializer.Deserialize<Dictionary<string, string>>(customTranslationsResponse.Translations, _serializerOptions);
                    }
                    catch (Exception e)
                    {
                        Log.Error(@"CustomTranslationsResourceArea: could not deserialize response for custom language {language}. Failed with: {Exception}", languageIdentifier, e);
                    }

                    return null;
                }
            });
        #endregion
    }
}
