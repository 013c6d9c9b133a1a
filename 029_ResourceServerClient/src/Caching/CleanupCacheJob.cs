/*
 * Quartz job that runs the periodic cache expiry: Execute calls JobCleanupCache synchronously on
 * the shared generic cache and returns an already completed task.
 */
using System.Threading.Tasks;
using Quartz;

namespace ResourceServer.Client.Caching
{
    public class CleanupCacheJob : IJob
    {
        private readonly IGenericResourceCache _genericResourceCache;

        public CleanupCacheJob(IGenericResourceCache genericResourceCache)
        {
            _genericResourceCache = genericResourceCache;
        }

        public Task Execute(IJobExecutionContext context)
        {
            _genericResourceCache.JobCleanupCache();

            return Task.CompletedTask;
        }
    }
}
