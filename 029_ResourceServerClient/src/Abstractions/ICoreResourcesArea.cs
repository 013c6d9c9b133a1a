using System.Threading.Tasks;
using ResourceServer.Client.Models;
using ResourceServer.Common.Models;

namespace ResourceServer.Client.Abstractions
{
    public interface ICoreResourcesArea
    {
        /// <summary>
        /// Returns the size of the database
        /// </summary>
        Task<GetDbSizeResponse> GetDbSize();
        /// <summary>
        /// Returns a default size instead of throwing when the server cannot answer.
        /// </summary>
        Task<GetDbSizeResponse> GetDbSizeOrDefault();
        Task<HealthCheckResponse> HealthCheck();
    }
}
