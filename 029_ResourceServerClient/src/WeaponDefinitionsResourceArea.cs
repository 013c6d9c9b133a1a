namespace ResourceServer.Client;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models;
using System.Threading.Tasks;
using Artemis.Common.DataModels.WeaponInformations;
using Caching;
using ProjectSettings;
using Services;
using Abstractions;
using Microsoft.Extensions.Options;

/// <summary>
/// <inheritdoc cref="IWeaponDefinitionsResourceArea"/>
/// </summary>
public class WeaponDefinitionsResourceArea : ResourceAreaBase, IWeaponDefinitionsResourceArea
{
    // ReSharper disable once InconsistentNaming
    private JsonSerializerOptions _serializerOptions;
    /// <summary>
    /// Category key for the unfiltered weapon list; GetByCategory treats it as "no query parameter"
    /// and it is never invalidated with the other collections.
    /// </summary>
    private const string AllWeapons = "all";

    /// <summary>
    /// Maps a category to the cache ID under which its weapon list JSON is stored. Entries are
    /// added lazily by GetByCategory and reset on invalidation.
    /// </summary>
    private Dictionary<string, Guid> weaponCollectionsIdByCategory = null!;

    private readonly object weaponCollectionsLock = new();

    /// <summary>
    /// Creates a new instance of <see cref="WeaponDefinitionsResourceArea"/>
    /// </summary>
    /// <param name="genericResourceCache">An instance of <see cref="IGenericResourceCache"/> for caching of resources</param>
    /// <param name="httpClientFactory">An instance of <see cref="IHttpClientFactory"/> auto injected by DI framework</param>
    /// <param name="settings">An instance of <see cref="ResourceServerClientSettings"/> auto injected by DI framework</param>
    /// <param name="resourceServerClientConnectivityHandler">An instance of <see cref="IResourceServerClientConnectivityHandler"/> for handling connectivity issues</param>
    /// <param name="serializerOptions">An instance of System.Text.Json.JsonSerializerOptions</param>
    public WeaponDefinitionsResourceArea(IGenericResourceCache genericResourceCache
        , IHttpClientFactory httpClientFactory
        , IOptions<ResourceServerClientSettings> settings
        , IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler
        , JsonSerializerOptions serializerOptions)
        : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
    {
        _serializerOptions = serializerOptions;
        // Subscribed before the default map is built, so an invalidation raised after construction
        // always finds the map populated.
        GenericResourceCache.ResourceInvalidated += GenericResourceCacheOnResourceInvalidated;
        CreateDefaultWeaponListCache();
    }

    /// <summary>
    /// Resets the map to only the "all" entry, which has a fixed ID so the full list always reuses
    /// the same cache slot.
    /// </summary>
    private void CreateDefaultWeaponListCache()
    {
        weaponCollectionsIdByCategory = new()
        {
            {
                AllWeapons, new("9eb5f076-6f3e-4287-9cea-6a43c2929ab4")
            }
        };
    }

    private void GenericResourceCacheOnResourceInvalidated(object? sender
        , ResourceCacheResourceInvalidatedEventArgs e)
    {
        // The cache is shared by all resource areas; only invalidations for this area affect the
        // category map.
        if (e.ResourceAreaType != typeof(WeaponDefinitionsResourceArea))
        {
            return;
        }

        // The category IDs are copied before the map is reset, so each category cache entry can
        // still be invalidated afterwards. The "all" entry is left out because its fixed ID
        // survives the reset.
        List<KeyValuePair<string, Guid>> categoryCollectionIds;
        lock (weaponCollectionsLock)
        {
            categoryCollectionIds = weaponCollectionsIdByCategory.Where(c => c.Key != AllWeapons).ToList();
            CreateDefaultWeaponListCache();
        }
        foreach (var collection in categoryCollectionIds)
        {
            // Each category got a random ID, so without this call its cached list would stay in
            // the cache with no key left pointing to it.
            GenericResourceCache.InvalidateCache(collection.Value);
        }
    }

    /// <summary>
    /// <inheritdoc cref="IWeaponDefinitionsResourceArea.First"/>
    /// </summary>
    /// <param name="id">The ID of the requested resources in the request form of System.Guid</param>
    /// <returns>Returns a single item response async wrapped</returns>
    public Task<SingleItemResponse<Weapon>> First(Guid id)
    {
        async Task<SingleItemResponse<Weapon>> LoadAsync()
        {
            // Single weapons are cached as raw JSON under the weapon ID and deserialized again on
            // every hit, so callers never share one cached object.
            var cacheHit = GenericResourceCache
                .GetFromCacheOrDefault<string, WeaponDefinitionsResourceArea>(id);

            if (cacheHit is not null)
            {
                var cachedResponse = SingleItemResponse<Weapon>
                    .Build(JsonSerializer.Deserialize<Weapon>(cacheHit, _serializerOptions)!);
                return cachedResponse;
            }

            using var result = await HttpClient.GetAsync($"api/integration/weapons/{id}");
            // Any non-success status, not only 404, is reported as ResourceNotFoundException.
            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException($"Weapon with id {id} could not be found");
            }

            var contentString = await result.Content.ReadAsStringAsync();
            var response = JsonSerializer.Deserialize<Weapon>(contentString, _serializerOptions)!;
            // The raw response text is cached rather than the parsed object, matching the string
            // read on the cache-hit path.
            GenericResourceCache.AddOrUpdateResource<string, WeaponDefinitionsResourceArea>(id, contentString);

            return SingleItemResponse<Weapon>.Build(response);
        }

        return Execute(LoadAsync);
    }

    /// <summary>
    /// <inheritdoc cref="IWeaponDefinitionsResourceArea.FirstOrFallback"/>
    /// </summary>
    /// <param name="id">The ID of the requested resources in the request form of System.Guid</param>
    /// <returns>Returns a single item response async wrapped</returns>

    public Task<SingleItemResponse<Weapon>> FirstOrFallback(Guid id)
    {
        // Any failure of First, including a missing weapon, yields the shared fallback weapon
        // instead of an exception.
        return SafelyExecute(() => First(id)
            , SingleItemResponse<Weapon>.Build(Fallbacks.WeaponDefinitionFirstFallback));
    }

    /// <summary>
    /// <inheritdoc cref="IWeaponDefinitionsResourceArea.GetAll"/>
    /// </summary>
    /// <returns>Returns a multiple items response async wrapped</returns>
    public Task<MultipleItemsResponse<Weapon>> GetAll()
    {
        return GetByCategory();
    }

    /// <summary>
    /// <inheritdoc cref="IWeaponDefinitionsResourceArea.GetAllOrFallback"/>
    /// </summary>
    /// <returns>Returns a multiple items response async wrapped</returns>
    public Task<MultipleItemsResponse<Weapon>> GetAllOrFallback()
    {
        return SafelyExecute(GetAll
            , MultipleItemsResponse<Weapon>.Build(Fallbacks.GetWeaponsFallBack));
    }

    /// <summary>
    /// <inheritdoc cref="IWeaponDefinitionsResourceArea.GetDefinitionKeys"/>
    /// </summary>
    /// <returns>Returns a multiple items response async wrapped</returns>
    public Task<MultipleItemsResponse<KeyValuePair<Guid, string>>> GetDefinitionKeys()
    {
        async Task<MultipleItemsResponse<KeyValuePair<Guid, string>>> LoadAsync()
        {
            // Guid.Empty is the cache key for the unfiltered ID/name list; it cannot collide with
            // the category list IDs, which are random GUIDs.
            var cacheHit = GenericResourceCache
                .GetFromCacheOrDefault<List<KeyValuePair<Guid, string>>, WeaponDefinitionsResourceArea>(Guid.Empty);

            if (cacheHit is not null)
            {
                var cachedResponse =
                    MultipleItemsResponse<KeyValuePair<Guid, string>>.Build(cacheHit);
                return cachedResponse;
            }

            using var result = await HttpClient.GetAsync("api/integration/weapons/id-name-list");
            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException("Weapon Definitions not available");
            }

            List<KeyValuePair<Guid, string>> response;
            var jsonString = await result.Content.ReadAsStringAsync();
            response = JsonSerializer.Deserialize<List<KeyValuePair<Guid, string>>>(jsonString, _serializerOptions)!;
            GenericResourceCache.AddOrUpdateResource<List<KeyValuePair<Guid, string>>, WeaponDefinitionsResourceArea>(Guid.Empty, response);

            return MultipleItemsResponse<KeyValuePair<Guid, string>>.Build(response);
        }

        return Execute(LoadAsync);
    }

    /// <summary>
    /// <inheritdoc cref="IWeaponDefinitionsResourceArea.GetDefinitionKeysOrDefault"/>
    /// </summary>
    /// <returns>Returns a multiple items response async wrapped</returns>
    public Task<MultipleItemsResponse<KeyValuePair<Guid, string>>> GetDefinitionKeysOrDefault()
    {
        return SafelyExecute(GetDefinitionKeys
            , MultipleItemsResponse<KeyValuePair<Guid, string>>.Build(Fallbacks.GetWeaponsDefinitionKeysFallback));
    }

    /// <summary>
    /// <inheritdoc cref="IWeaponDefinitionsResourceArea.GetDefinitionKeysByCategory"/>
    /// </summary>
    /// <param name="category">The requested category</param>
    /// <returns>Returns a task with multiple items response</returns>
    public Task<MultipleItemsResponse<KeyValuePair<Guid, string>>> GetDefinitionKeysByCategory(string category)
    {
        async Task<MultipleItemsResponse<KeyValuePair<Guid, string>>> LoadAsync()
        {
            // Results by category are never cached, so each call makes a request. The category is
            // inserted into the query string without escaping.
            using var result = await HttpClient.GetAsync($"api/integration/weapons/id-name-list?category={category}");
            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException($"Weapon Definitions for category {category} not available");
            }

            var response =
                JsonSerializer.Deserialize<List<KeyValuePair<Guid, string>>>(await result.Content.ReadAsStringAsync(),
                    _serializerOptions)!;

            return MultipleItemsResponse<KeyValuePair<Guid, string>>.Build(response);
        }

        return Execute(LoadAsync);
    }

    /// <summary>
    /// <inheritdoc cref="IWeaponDefinitionsResourceArea.GetWeapons"/>
    /// </summary>
    /// <returns>Returns a task with a list of all weapons</returns>
    public Task<List<Weapon>> GetWeapons()
    {
        async Task<List<Weapon>> LoadAsync()
        {
            var response = await GetByCategory();
            return response.Items.ToList();
        }

        // The fallback list is copied with ToList, so callers that change the returned list do not
        // alter Fallbacks.
        return SafelyExecute(LoadAsync, Fallbacks.GetWeaponsFallBack.ToList());
    }

    /// <summary>
    /// <inheritdoc cref="IWeaponDefinitionsResourceArea.GetWeaponsByCategory"/>
    /// </summary>
    /// <param name="category">The needed category</param>
    /// <returns>Returns task with a list of weapons</returns>
    public Task<List<Weapon>> GetWeaponsByCategory(string category)
    {
        async Task<List<Weapon>> LoadAsync()
        {
            var response = await GetByCategory(category);
            return response.Items.ToList();
        }

        return SafelyExecute(LoadAsync, Fallbacks.GetWeaponsFallBack.ToList());
    }

    private Task<MultipleItemsResponse<Weapon>> GetByCategory(string category = AllWeapons)
    {
        async Task<MultipleItemsResponse<Weapon>> LoadAsync()
        {
            // A category seen for the first time gets a new random cache ID. The map is locked,
            // so concurrent first requests for one category share a single ID.
            Guid cacheId;
            lock (weaponCollectionsLock)
            {
                if (!weaponCollectionsIdByCategory.TryGetValue(category, out cacheId))
                {
                    cacheId = Guid.NewGuid();
                    weaponCollectionsIdByCategory[category] = cacheId;
                }
            }

            var cacheHit = GenericResourceCache
                .GetFromCacheOrDefault<string, WeaponDefinitionsResourceArea>(cacheId);
            if (cacheHit is not null)
            {
                var cachedResponse = MultipleItemsResponse<Weapon>
                    .Build(JsonSerializer.Deserialize<List<Weapon>>(cacheHit, _serializerOptions)!);
                return cachedResponse;
            }

            // The "all" category sends no filter; any other value, including an empty string, is
            // sent as a category parameter.
            var queryParam = category != AllWeapons ? $"?category={category}" : string.Empty;
            using var result = await HttpClient.GetAsync($"api/integration/weapons{queryParam}");
            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException("No Weapons found!");
            }

            var contentString = await result.Content.ReadAsStringAsync();
            var data = JsonSerializer.Deserialize<List<Weapon>>(contentString, _serializerOptions)!;
            GenericResourceCache.AddOrUpdateResource<string, WeaponDefinitionsResourceArea>(cacheId, contentString);

            return MultipleItemsResponse<Weapon>.Build(data);
        }

        return Execute(LoadAsync);
    }
}
