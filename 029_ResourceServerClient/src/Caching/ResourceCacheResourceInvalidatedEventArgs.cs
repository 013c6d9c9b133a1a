using System;

namespace ResourceServer.Client.Caching
{
    /// <summary>
    /// Carries the resource area type and the invalidated id.
    /// </summary>
    public class ResourceCacheResourceInvalidatedEventArgs
    {
        public ResourceCacheResourceInvalidatedEventArgs(Type resourceAreaType, Guid id)
        {
            ResourceAreaType = resourceAreaType;
            Id = id;
        }

        public Type ResourceAreaType { get; }
        public Guid Id { get; }
    }
}
