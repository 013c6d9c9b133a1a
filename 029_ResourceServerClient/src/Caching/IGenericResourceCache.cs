using System;
using System.Collections.Concurrent;

namespace ResourceServer.Client.Caching
{
    /// <summary>
    /// Caches arbitrary models using a loosely coupled instance of resource cache.
    /// When invalidation on cache occurs, the cached value is dropped immediately instatnce value is null.
    /// </summary>
    public interface IGenericResourceCache
    {
        /// <summary>
        /// Calls when resource has invalidated.
        /// </summary>
        event EventHandler<ResourceCacheResourceInvalidatedEventArgs> ResourceInvalidated;

        /// <summary>
        /// Adds the given resource and model to the cache.
        /// </summary>
        /// <param name="resourceId">The resource id used for cache look-up.</param>
        /// <param name="model">Data model.</param>
        /// <param name="otherId">The other id used for cache look-up.</param>
        void AddOrUpdateResource<TModel, TArea>(Guid resourceId, TModel model, string otherId = null)
            where TModel : class
            where TArea : class;

        /// <summary>
        /// Gets the model cached.
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TArea"></typeparam>
        /// <param name="resourceId"></param>
        /// <returns></returns>
        TModel GetFromCacheOrDefault<TModel, TArea>(Guid resourceId)
            where TModel : class
            where TArea : class;

        /// <summary>
        /// Gets the model cached.
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TArea"></typeparam>
        /// <param name="otherId"></param>
        /// <returns></returns>
        TModel GetFromCacheOrDefault<TModel, TArea>(string otherId)
            where TModel : class
            where TArea : class;

        /// <summary>
        /// Invokes <see cref="IResourceCache.InvalidateCache(Guid)"/> in every loos coupled caching instance.
        /// </summary>
        /// <param name="id"></param>
        void InvalidateCache(Guid id);

        /// <summary>
        /// Invokes <see cref="IResourceCache.InvalidateCache()"/> in every loos coupled caching instance.
        /// </summary>
        void InvalidateCache();

        /// <summary>
        /// Should execute the original job. Instead, it just removes callbacks.
        /// </summary>
        void JobCleanupCache();
    }
}
