/*
 * Reads definitions and exercise data from the resource server's integration API, and keeps the
 * answers of two lookups in the shared generic cache. GetDefinition and
 * GetTargetDefinitionIdByTargetIdent check the cache first, fetch over HTTP on a miss and store
 * the answer, all inside the base class's Execute, which logs failures and reports the connection
 * state. Their OrFallback variants wrap them in SafelyExecute, so callers get a fallback value
 * instead of an exception. The remaining exercise and competition methods call the API directly,
 * without caching or Execute: they throw ResourceNotFoundException on any non-success status and
 * deserialize the body with the injected serializer options.
 */
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Options;
using ResourceServer.Client.Abstractions;
using ResourceServer.Client.Caching;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources;
using ResourceServer.Common.Models.Resources.Hephaistos;

namespace ResourceServer.Client;

public class HephaistosDefinitionsResourcesArea : ResourceAreaBase, IHephaistosDefinitionsResourcesArea
{
    /// <summary>
    /// Injected options used by every serialize and deserialize call in this class; the definition
    /// text in GetDefinition is returned and cached raw, without passing through them.
    /// </summary>
    private JsonSerializerOptions _serializerOptions;
    
    public HephaistosDefinitionsResourcesArea(IGenericResourceCache genericResourceCache, IHttpClientFactory httpClientFactory, IOptions<ResourceServerClientSettings> settings, IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler, JsonSerializerOptions serializerOptions) : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
    {
        _serializerOptions = serializerOptions;
    }

    /// <summary>
    /// Gets a definition
    /// </summary>
    /// <param name="id">the id of the definition</param>
    /// <returns>the operation result</returns>
    public async Task<SingleItemResponse<string>> GetDefinition(Guid id)
    {
        return await Execute(async () =>
        {
            // The cache entry is keyed by the definition id and typed by this class, so a hit
            // skips the HTTP call entirely and returns the cached text.
            var cachedValue = GenericResourceCache.GetFromCacheOrDefault<string, HephaistosDefinitionsResourcesArea>(id);
            if (cachedValue is null)
            {
                // request from api
                using var result = await HttpClient.GetAsync($"api/integration/definitions/{id.ToString()}");
                // Any non-success status, not only 404, becomes ResourceNotFoundException; Execute
                // logs it at information level and rethrows it, while GetDefinitionOrFallback
                // turns it into the fallback value.
                if (!result.IsSuccessStatusCode)
                {
                    throw new ResourceNotFoundException($"Definition with id {id} could not be found");
                }
                var contentString = await result.Content.ReadAsStringAsync(); // from api
                // The raw JSON text is stored as-is under the id, with null as the third argument,
                // so a later call for the same id returns the same text without another request.
                GenericResourceCache.AddOrUpdateResource<string, HephaistosDefinitionsResourcesArea>(id, contentString, null);
                return SingleItemResponse<string>.Build(contentString);
                
            }

            return SingleItemResponse<string>.Build(cachedValue);
        });
    }

    public Task<SingleItemResponse<string>> GetDefinitionOrFallback(Guid id)
    {
        // Trace: if GetDefinition throws, for example because a 500 became
        // ResourceNotFoundException, SafelyExecute returns a response built from
        // Fallbacks.GetDefinitionFallback. A refused connection is first turned by Execute into
        // ResourceServerConnectionException after the connection error is raised; SafelyExecute
        // then logs it and also returns the fallback.
        return SafelyExecute(() => GetDefinition(id), SingleItemResponse<string>.Build(Fallbacks.GetDefinitionFallback));
    }

    public async Task<SingleItemResponse<Guid>> GetTargetDefinitionIdByTargetIdent(int targetIdent)
    {
        return await Execute(async () =>
        {
            // The lookup key is the target ident as text, for example 42 becomes "42".
            var cachedValue = GenericResourceCache.GetFromCacheOrDefault<TargetDefinitionIdResponse, HephaistosDefinitionsResourcesArea>(targetIdent.ToString());
            if (cachedValue is null)
            {
                // request from api
                using var result = await HttpClient.GetAsync($"api/integration/definitions/target?targetIdent={targetIdent.ToString()}");
                if (!result.IsSuccessStatusCode)
                {
                    throw new ResourceNotFoundException($"Target Definition with target ident {targetIdent} could not be found");
                }
                var contentString = await result.Content.ReadAsStringAsync(); // from api
                var response = JsonSerializer.Deserialize<TargetDefinitionIdResponse>(contentString, _serializerOptions);
                // The entry is stored with the returned definition id as its id and the target
                // ident text as the third argument, the same text the lookup above reads by.
                GenericResourceCache.AddOrUpdateResource<TargetDefinitionIdResponse, HephaistosDefinitionsResourcesArea>(response.TargetDefinitionId, response, targetIdent.ToString());
                return SingleItemResponse<Guid>.Build(response.TargetDefinitionId);
            }

            // On a hit, only the TargetDefinitionId of the cached response is returned.
            return SingleItemResponse<Guid>.Build(cachedValue.TargetDefinitionId);
        });
    }

    public Task<SingleItemResponse<Guid>> GetTargetDefinitionIdByTargetIdentOrFallback(int targetIdent)
    {
        return SafelyExecute(() => GetTargetDefinitionIdByTargetIdent(targetIdent), SingleItemResponse<Guid>.Build(Fallbacks.GetDefinitionIdFallback));
    }

    public async Task<ExerciseTypesData?> GetExerciseTypesInformation()
    {
        // This method and the ones after it skip Execute. Failures are not logged here and are not
        // reported to the connectivity handler, and a successful call does not clear a recorded
        // connection error.
        using var result = await HttpClient.GetAsync($"api/integration/exercise/types/full-data");
        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException($"Error during getting exercise information");
        }
        
        var contentString = await result.Content.ReadAsStringAsync();
        // Returns null when the body is the JSON literal null, hence the nullable return type.
        return JsonSerializer.Deserialize<ExerciseTypesData>(contentString, _serializerOptions);
    }

    public async Task<ExerciseDefinitionsContract> GetExercisesInformation()
    {
        using var result = await HttpClient.GetAsync($"api/integration/exercises");
        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException($"Error during getting exercise information");
        }
        
        var contentString = await result.Content.ReadAsStringAsync();
        return JsonSerializer.Deserialize<ExerciseDefinitionsContract>(contentString, _serializerOptions);
    }
    
    public async Task ActivateExercises(ActivateExercisesRequest request)
    {
        // The request is serialized with the same options used for reading and sent as UTF-8 JSON;
        // only the status of the response is checked and its body is not read.
        var jsonContent = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), Encoding.UTF8, "application/json");
        using var result = await HttpClient.PostAsync("api/integration/exercises/activate", jsonContent);
        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException($"Error during getting activation of exercises");
        }
    }
    
    public async Task<List<ExercisePackageData>?> GetExercisePackageData()
    {
        using var result = await HttpClient.GetAsync($"api/integration/exercise-packages");
        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException($"Error during getting exercise information");
        }
        
        var contentString = await result.Content.ReadAsStringAsync();
        return JsonSerializer.Deserialize<List<ExercisePackageData>>(contentString, _serializerOptions);
    }

    public async Task<ExerciseDefinitionsContract> SearchExerciseDefinitions(SearchExercisesRequest request)
    {
        var jsonContent = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), Encoding.UTF8, "application/json");
        using var result = await HttpClient.PostAsync("api/integration/exercises/search", jsonContent);
        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException($"Error during searching of exercise definitions");
        }
        
        var contentString = await result.Content.ReadAsStringAsync();
        return JsonSerializer.Deserialize<ExerciseDefinitionsContract>(contentString, _serializerOptions);
    }

    public async Task<List<Olympus.ComponentLibrary.Common.Definitions.CompetitionEvents.CompetitionEventTypeDescriptor>> GetCompetitionEventTypes()
    {
        using var result = await HttpClient.GetAsync($"api/integration/competition/competition-event-types");
        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException($"Error during getting competition event types");
        }
        
        var contentString = await result.Content.ReadAsStringAsync();
        return JsonSerializer.Deserialize<List<Olympus.ComponentLibrary.Common.Definitions.CompetitionEvents.CompetitionEventTypeDescriptor>>(contentString, _serializerOptions);
    }

    
    /// <summary>
    /// className is placed into the URL path as given.
    /// </summary>
    public async Task<List<KeyValuePair<Guid, string>>> GetCompetitionEventDefinitionsForClass(string className)
    {
        using var result = await HttpClient.GetAsync($"api/integration/competition/competition-event-definitions-by-classname/{className}");
        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException($"Error during getting competition event definitions for className {className}");
        }
        
        var contentString = await result.Content.ReadAsStringAsync();
        return JsonSerializer.Deserialize<List<KeyValuePair<Guid, string>>>(contentString, _serializerOptions);
    }
}
