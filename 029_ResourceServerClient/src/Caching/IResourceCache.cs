using System;

namespace ResourceServer.Client.Caching;

/// <summary>
/// Provides a basic cache functionality with an job based expiration algorithm.
/// </summary>
public interface IResourceCache
{
    /// <summary>
    /// This operation provides a invalidate cache job. <br />
    /// The cache is only invalidated if stored data is older then interval time span (defaults to <see cref="TimeSpan.FromHours(24.0)"/>).
    /// </summary>
    void InvalidateCacheJob();

    /// <summary>
    /// Invalidates immediately (synchronous operation).
    /// </summary>
    void InvalidateCache();

    /// <summary>
    /// Invalidates immediately (synchronous operation).
    /// </summary>
    void InvalidateCache(Guid id);
}

/// <summary>
/// Tight coupled cache instance that uses to <see cref="Guid"/> for resource look-up.
/// </summary>
/// <typeparam name="TModel"></typeparam>
public interface IResourceCache<TModel>: IResourceCache
    where TModel : class
{
    /// <summary>
    /// Updates the cache with the given model mapped on <paramref name="resourceId"/>.
    /// </summary>
    /// <param name="resourceId"></param>
    /// <param name="otherId"></param>
    /// <param name="model"></param>
    void UpdateCache(Guid resourceId, string otherId, TModel model);

    /// <summary>
    /// Returns the model from the specified resource on the server.
    /// When no cached model is available the default value will be returned.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    TModel GetFromCache(Guid id);

    /// <summary>
    /// Returns the model from the specified resource on the server.
    /// When no cached model is available the default value will be returned.
    /// </summary>
    /// <param name="otherId"></param>
    /// <returns></returns>
    TModel GetFromCache(string otherId);
}
