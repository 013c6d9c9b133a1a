/*
 * Caches models of one type by resource Guid, each wrapped in a CacheModel with its last-use time.
 * A string alias can also point at a resource. _concreteIdMapping resolves an alias to its Guid,
 * and _idMappings lists the aliases registered per Guid. Invalidating a Guid therefore removes its
 * aliases too. Reads refresh the usage time. InvalidateCacheJob evicts entries idle for more than
 * one day, and InvalidateCache clears everything.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace ResourceServer.Client.Caching
{
    public class ResourceCache<TModel> : IResourceCache<TModel>, IResourceCache where TModel : class
    {
        /// <summary>
        /// Reverse index from resource Guid to all aliases added for it. It is used only to remove
        /// those aliases on invalidation.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, List<string>> _idMappings;
        /// <summary>
        /// Forward index from alias to resource Guid, used by GetFromCache(string).
        /// </summary>
        private readonly ConcurrentDictionary<string, Guid> _concreteIdMapping;
        private readonly ConcurrentDictionary<Guid, CacheModel<TModel>> _cache;

        public ResourceCache()
        {
            _concreteIdMapping = new ConcurrentDictionary<string, Guid>();
            _cache = new ConcurrentDictionary<Guid, CacheModel<TModel>>();
            _idMappings = new ConcurrentDictionary<Guid, List<string>>();
        }

        /// <summary>
        /// A null or empty otherId stores the model under its Guid only, with no alias entries.
        /// </summary>
        public void UpdateCache(Guid resourceId, string otherId, TModel model)
        {
            UpdateMainCache(resourceId, model);
            if (!string.IsNullOrEmpty(otherId))
            {
                UpdateConcreteIdMappingCache(resourceId, otherId);
                UpdateIdsMappingCache(resourceId, otherId);
            }
        }

        public TModel GetFromCache(Guid id)
        {
            if (_cache.ContainsKey(id))
            {
                _cache[id].UsageDate = DateTime.Now;
                return _cache[id].Model;
            }

            return default(TModel);
        }

        /// <summary>
        /// Resolves alias to Guid, then Guid to entry. A miss at either step returns null, and a
        /// hit stamps the entry with the current time.
        /// </summary>
        public TModel GetFromCache(string otherId)
        {
            if (_concreteIdMapping.ContainsKey(otherId) && _cache.ContainsKey(_concreteIdMapping[otherId]))
            {
                _cache[_concreteIdMapping[otherId]].UsageDate = DateTime.Now;
                return _cache[_concreteIdMapping[otherId]].Model;
            }

            return default(TModel);
        }

        /// <summary>
        /// Removes the entry, then every alias recorded for the Guid, then the alias list itself.
        /// </summary>
        void IResourceCache.InvalidateCache(Guid id)
        {
            _cache.TryRemove(id, out _);
            if (_idMappings.ContainsKey(id))
            {
                foreach (var otherId in _idMappings[id])
                {
                    _concreteIdMapping.TryRemove(otherId, out _);
                }

                _idMappings.TryRemove(id, out _);
            }
        }

        private void UpdateMainCache(Guid resourceId, TModel model)
        {
            if (_cache.ContainsKey(resourceId))
            {
                _cache[resourceId] = new CacheModel<TModel>{Model = model, UsageDate = DateTime.Now};
            }
            else
            {
                _cache.TryAdd(resourceId, new CacheModel<TModel>{Model = model, UsageDate = DateTime.Now});
            }
        }

        private void UpdateConcreteIdMappingCache(Guid resourceId, string otherId)
        {
            if (_concreteIdMapping.ContainsKey(otherId))
            {
                _concreteIdMapping[otherId] = resourceId;
            }
            else
            {
                _concreteIdMapping.TryAdd(otherId, resourceId);
            }
        }

        /// <summary>
        /// Appends the alias only if not already listed, so repeated updates with the same alias
        /// keep one list entry.
        /// </summary>
        private void UpdateIdsMappingCache(Guid resourceId, string otherId)
        {
            if(_idMappings.ContainsKey(resourceId))
            {
                var existingIds = _idMappings[resourceId];
                if (!existingIds.Contains(otherId))
                {
                    existingIds.Add(otherId);
                    _idMappings[resourceId] = existingIds;
                }
            }
            else
            {
                _idMappings[resourceId] = new List<string> { otherId };
            }
        }

        /// <summary>
        /// An entry last used 30 hours ago gives 1.25 days and is evicted along with its aliases.
        /// One used 20 hours ago (about 0.83) stays.
        /// </summary>
        public void InvalidateCacheJob()
        {
            foreach (var cache in _cache)
            {
                if ((DateTime.Now - cache.Value.UsageDate).TotalDays > 1)
                {
                    ((IResourceCache) this).InvalidateCache(cache.Key);
                }
            }
        }

        public void InvalidateCache()
        {
            foreach (var cache in _cache)
            {
                ((IResourceCache)this).InvalidateCache(cache.Key);
            }
        }
    }
}
