/*
 * Keeps the shared resource cache in step with the server: the constructor subscribes to two
 * events on the notification client, so entries are dropped whenever the server reports a resource
 * change or asks for a flush, for as long as that client raises events.
 */
using ResourceServer.Client.Caching;
using ResourceServer.ServiceInteractionLibrary;
using System;

namespace ResourceServer.Client
{
    public class CacheInvalidationClient : ICacheInvalidationClient
    {
        private readonly IResourceServerNotificationClient _serverNotificationClient;
        private readonly IGenericResourceCache _genericResourceCache;
        public CacheInvalidationClient(IResourceServerNotificationClient serverNotificationClient,
            IGenericResourceCache genericResourceCache)
        {
            _serverNotificationClient = serverNotificationClient;
            _genericResourceCache = genericResourceCache;

            _serverNotificationClient.ResourceChanged += (object sender, ResourceServerModelContract contract) =>
            {
                // A full change clears the whole cache; otherwise only the ids listed in the
                // contract are invalidated, one call per id, and an empty list invalidates
                // nothing.
                if (contract.FullChange)
                {
                    _genericResourceCache.InvalidateCache();
                }
                else
                {
                    foreach (Guid id in contract.Ids)
                    {
                        _genericResourceCache.InvalidateCache(id);
                    }
                }
            };

            _serverNotificationClient.FlushCache += (object sender, FlushCacheContract args) =>
            {
                genericResourceCache.InvalidateCache();
            };
        }
    }
}
