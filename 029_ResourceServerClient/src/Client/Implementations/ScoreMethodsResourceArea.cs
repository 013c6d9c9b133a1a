/*
 * Fetches the score methods defined for one target and returns them as a MultipleItemsResponse. A
 * non-success status throws ResourceNotFoundException naming the target id. The JSON body is
 * deserialized into a list with the injected serializer options, and no errors are caught here.
 * Any deserialization failure propagates to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using ResourceServer.Client.Caching;
using ResourceServer.Client.Client.Abstractions;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources.ScoreMethods;

namespace ResourceServer.Client.Client.Implementations;

public class ScoreMethodsResourceArea : ResourceAreaBase, IScoreMethodsResourceArea
{
    private JsonSerializerOptions _serializerOptions;

    public ScoreMethodsResourceArea(IGenericResourceCache genericResourceCache, IHttpClientFactory httpClientFactory, IOptions<ResourceServerClientSettings> settings, IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler, JsonSerializerOptions serializerOptions) : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
    {
        _serializerOptions = serializerOptions;
    }
   
    public async Task<MultipleItemsResponse<ScoreMethodLookupModel>> GetScoreMethods(Guid targetId)
    {
        // Passes a relative route, unlike FavoriteExerciseSetsResourceArea, which prefixes BaseUri
        // itself.
        using var response = await HttpClient.GetAsync($"api/targets-definitions/score-methods/{targetId}");
        if (!response.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException($"Score Methods Definitions for Target with id {targetId} could not be found");
        }

        var json = await response.Content.ReadAsStringAsync();

        // Uses the injected options so property naming matches the server's JSON.
        var scoreMethodsModel = JsonSerializer.Deserialize<List<ScoreMethodLookupModel>>(json, _serializerOptions);

        return MultipleItemsResponse<ScoreMethodLookupModel>.Build(scoreMethodsModel);
    }
   
}
