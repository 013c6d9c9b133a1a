/*
 * Holds one ResourceCache per pair of model type and area type, keyed by ModelAndAreaType, so one
 * model type can be cached separately per area. Each typed cache is created on first access
 * through GetOrCreateSpecificResourceCache. Reads and writes go through that method to the typed
 * cache. Invalidation and the periodic cleanup go over every registered cache. Invalidating by id
 * also raises ResourceInvalidated once per registered cache, carrying that cache's area type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace ResourceServer.Client.Caching
{
    public class GenericResourceCache : IGenericResourceCache
    {
        /// <summary>
        /// Values are stored as object because each is a differently typed ResourceCache. They are
        /// cast back to IResourceCache or IResourceCache&lt;TModel&gt; where used.
        /// </summary>
        private ConcurrentDictionary<ModelAndAreaType, object> _caches;

        public GenericResourceCache()
        {
            _caches = new ConcurrentDictionary<ModelAndAreaType, object>();
        }

        /// <summary>
        /// Called by CleanupCacheJob; each cache drops entries unused for more than a day.
        /// </summary>
        public void JobCleanupCache()
        {
            foreach (var cache in _caches)
            {
                (cache.Value as IResourceCache).InvalidateCacheJob();
            }
        }

        public event EventHandler<ResourceCacheResourceInvalidatedEventArgs> ResourceInvalidated;

        public void AddOrUpdateResource<TModel, TArea>(Guid resourceId, TModel model, string otherId = null) where TModel : class where TArea : class
        {
            GetOrCreateSpecificResourceCache<TModel, TArea>().UpdateCache(resourceId, otherId, model);
        }

        public TModel GetFromCacheOrDefault<TModel, TArea>(Guid resourceId) where TModel : class where TArea : class
        {
            return GetOrCreateSpecificResourceCache<TModel, TArea>().GetFromCache(resourceId);
        }

        public TModel GetFromCacheOrDefault<TModel, TArea>(string otherId) where TModel : class where TArea : class
        {
            return GetOrCreateSpecificResourceCache<TModel, TArea>().GetFromCache(otherId);
        }

        public void InvalidateCache(Guid id)
        {
            foreach (var cache in _caches)
            {
                (cache.Value as IResourceCache).InvalidateCache(id);
                var key = cache.Key;
                // Raised for each registered cache whether or not it held the id. Listeners
                // filtering on an area type therefore get one event per cache of that area.
                ResourceInvalidated?.Invoke(this, new ResourceCacheResourceInvalidatedEventArgs(key.AreaType, id));
            }
        }

        public void InvalidateCache()
        {
            foreach (var cache in _caches)
            {
                (cache.Value as IResourceCache)?.InvalidateCache();
            }
        }

        /// <summary>
        /// Keys compare by their two types (see ModelAndAreaType). A read and a later write with
        /// the same TModel and TArea therefore reach the same cache instance.
        /// </summary>
        private IResourceCache<TModel> GetOrCreateSpecificResourceCache<TModel,TArea>() where TModel : class where TArea : class
        {
            IResourceCache<TModel> cache = null;
            var key = new ModelAndAreaType(typeof(TModel), typeof(TArea));
            if(_caches.ContainsKey(key))
            {
                cache = _caches[key] as IResourceCache<TModel>;
            }
            else
            {
                cache = new ResourceCache<TModel>();
                _caches.TryAdd(key, cache);
            }
            return cache;
        }
    }
}
