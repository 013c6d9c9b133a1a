using System.Threading.Tasks;

namespace Telvedor.Configuration.ConfigSource
{
    /// <summary>
    /// EmptyConfigurationSource
    /// </summary>
    public class TopologyConfigurationSourceEmpty : ITopologyConfigSource, IConfigSource
    {
        /// <summary>
        /// Occurs when [configuration changed].
        /// </summary>
        public event System.Func<IConfigurationChangedEventArgs, Task> ConfigurationChanged;

        /// <summary>
        /// Occurs when [configuration removed].
        /// </summary>
        public event System.EventHandler ConfigurationRemoved;

        /// <summary>
        /// Gets the current configuration.
        /// </summary>
        /// <returns>Null</returns>
        public Task<IConfigurationObject> GetCurrentConfiguration()
        {
            // Always returns a completed task holding null, so callers must handle a null
            // configuration. The events are declared but never raised here, so subscribers never
            // get a notification.
            return Task.FromResult((IConfigurationObject)null);
        }
    }
}
