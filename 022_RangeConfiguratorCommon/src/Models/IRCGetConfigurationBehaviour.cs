using Telvedor.Configuration.ConfigSource;
using System.Threading.Tasks;

namespace RangeConfigurator.Common.Models
{
    /// <summary>
    /// Abstracts the behaviour of GetConfiguration depending on the client
    /// </summary>
    public interface IRCGetConfigurationBehaviour
    {
        /// <summary>
        /// When true, configuration creation should wait until the discovered groups are valid.
        /// </summary>
        bool WaitForValidGroups { get; }
        /// <summary>
        /// Builds a configuration using the passed discovery object for topology and services.
        /// </summary>
        Task<IConfigurationObject> CreateConfigurationFromTopologyAndServices(IServiceAndTopologyDiscovery serviceAndTopologyBrowser);
    }
}
