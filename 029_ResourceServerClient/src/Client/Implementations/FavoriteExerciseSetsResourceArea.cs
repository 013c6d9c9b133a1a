/*
 * Fetches a member's favorite exercise set for an organization from the integration endpoint and
 * wraps it in a SingleItemResponse. A non-success HTTP status throws ResourceNotFoundException. A
 * body that fails to deserialize is logged and yields null, so callers must handle both an
 * exception and a null result.
 */
using System;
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
using ResourceServer.Common.Models.Resources;
using Serilog;

namespace ResourceServer.Client.Client.Implementations;

public class FavoriteExerciseSetsResourceArea : ResourceAreaBase, IFavoriteExerciseSetsResourceArea
{
    private JsonSerializerOptions _serializerOptions;
    private const string favoriteExerciseSetResponseUrl = "api/integration/favoriteexerciseset/";

    public FavoriteExerciseSetsResourceArea(IGenericResourceCache genericResourceCache, IHttpClientFactory httpClientFactory, IOptions<ResourceServerClientSettings> settings, IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler, JsonSerializerOptions serializerOptions) : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
    {
        _serializerOptions = serializerOptions;
    }

    public async Task<SingleItemResponse<FavoriteExerciseSet>> GetFavoriteExerciseSetForUser(string memberId, Guid organizationId)
    {
        // Builds an absolute Uri from BaseUri plus the fixed path, so the endpoint path must end
        // with the slash the constant supplies.
        var route = new Uri($"{BaseUri}{favoriteExerciseSetResponseUrl}?memberId={memberId}&organizationId={organizationId}");
        using var result = await HttpClient.GetAsync(route);
        if (!result.IsSuccessStatusCode)
        {
            // Any non-success status, not just 404, is reported as not found.
            throw new ResourceNotFoundException("Favorite exercise not found");
        }

        var responseAsString = await result.Content.ReadAsStringAsync();
        try
        {
            var single = SingleItemResponse<FavoriteExerciseSet>.Build(JsonSerializer.Deserialize<FavoriteExerciseSet>(responseAsString, _serializerOptions));
            return single;
        }
        catch (Exception e)
        {
            // Deserialization errors are swallowed after logging and fall through to the null
            // return below.
            Log.Error("FavoriteExerciseSetsResourceArea: could not deserialize received favorite exercise set. Failed with: {Exception}", e);
        }

        return null;
    }
}
