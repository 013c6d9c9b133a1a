/*
 * Pairs a cached model with its last-use time, which expiry cleanup checks.
 */
using System;

namespace ResourceServer.Client.Caching
{
    internal class CacheModel<TModel>
    {
        public TModel Model { get; set; }
        public DateTime UsageDate { get; set; }
    }
}
