using System;
using System.Threading.Tasks;

namespace Telvedor.Configuration.ConfigSource
{
    /// <summary>
    /// Represents a configuration source
    /// </summary>
    public interface IConfigSource
    {
        /// <summary>
        /// Occurs when [configuration changed].
        /// </summary>
        event Func<IConfigurationChangedEventArgs, Task> ConfigurationChanged;

        /// <summary>
        /// Occurs when [configuration removed], for example file delted
        /// </summary>
        event EventHandler ConfigurationRemoved;

        /// <summary>
        /// Gets the current configuration.
        /// </summary>
        /// <returns></returns>
        Task<IConfigurationObject> GetCurrentConfiguration();
    }
}
