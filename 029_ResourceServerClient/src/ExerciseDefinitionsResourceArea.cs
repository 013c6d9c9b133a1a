/*
 * Implements the generic definition-area interface for exercise templates, but only the key
 * listing works: First, FirstOrFallback, GetAll and GetAllOrFallback always throw
 * NotSupportedException. GetDefinitionKeys reads a JSON array from the wizard-data endpoint with
 * Newtonsoft's JArray and turns each element's "value" and "text" properties into Guid/name pairs.
 * GetDefinitionKeysOrDefault hands that call to SafelyExecute with an empty list as the fallback.
 */
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using ResourceServer.Client.Abstractions;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using ResourceServer.Client.Caching;

namespace ResourceServer.Client
{
    public class ExerciseDefinitionsResourceArea : ResourceAreaBase, IGenericDefinitionResourceArea<string, KeyValuePair<Guid, string>>
    {
        #region Ctor
        private JsonSerializerOptions _serializerOptions;
        public ExerciseDefinitionsResourceArea(IGenericResourceCache genericResourceCache,
            IHttpClientFactory httpClientFactory,
            IOptions<ResourceServerClientSettings> settings,
            IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler,
            JsonSerializerOptions serializerOptions) : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
        {
            _serializerOptions = serializerOptions;
        }
        #endregion

        #region Methods
        /// <summary>
        /// This member and the next three throw on every call whatever the argument, so callers can
        /// only use the definition-key methods below.
        /// </summary>
        public Task<SingleItemResponse<string>> First(Guid id = default)
        {
            throw new NotSupportedException();
        }

        public Task<SingleItemResponse<string>> FirstOrFallback(Guid id = default)
        {
            throw new NotSupportedException();
        }

        public Task<MultipleItemsResponse<string>> GetAll()
        {
            throw new NotSupportedException();
        }

        public Task<MultipleItemsResponse<string>> GetAllOrFallback()
        {
            throw new NotSupportedException();
        }

        public Task<MultipleItemsResponse<KeyValuePair<Guid, string>>> GetDefinitionKeys() => Execute(async () =>
         {
             using (var contentResponse = await HttpClient.GetAsync($"api/wizard-data/exercise-templates"))
             {
                 if (!contentResponse.IsSuccessStatusCode)
                     throw new ResourceNotFoundException($"Exercise Definitions are not available");

                 // JArray.Parse throws if the body is not a JSON array.
                 var values = JArray.Parse(await contentResponse.Content.ReadAsStringAsync());
                 var listOfKeys = new List<KeyValuePair<Guid, string>>();
                 foreach (var value in values.Children())
                 {
                     var propertyResult = value.Children<JProperty>();

                     // An element lacking "value" or "text" makes First throw, and a value that is
                     // not a GUID makes Guid.Parse throw, so one malformed element fails the whole
                     // call. For example, {"value": <a GUID string>, "text": "Basic"} yields the
                     // pair (that Guid, "Basic").
                     var guidValue = Guid.Parse(propertyResult.First(x => x.Name == "value").Value.ToString());
                     var textValue = propertyResult.First(x => x.Name == "text").Value.ToString();

                     listOfKeys.Add(new KeyValuePair<Guid, string>(guidValue, textValue));
                 }

                 return MultipleItemsResponse<KeyValuePair<Guid, string>>.Build(listOfKeys);
             }
         });

        /// <summary>
        /// The fallback is built from an empty sequence, so this variant yields an empty response
        /// rather than null.
        /// </summary>
        public Task<MultipleItemsResponse<KeyValuePair<Guid, string>>> GetDefinitionKeysOrDefault() => SafelyExecute(GetDefinitionKeys, MultipleItemsResponse<KeyValuePair<Guid, string>>.Build(Fallbacks.GetExercisesDefinitionKeys));

        #endregion
    }
}
