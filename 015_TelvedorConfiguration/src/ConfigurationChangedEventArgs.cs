using Telvedor.Configuration.ConfigSource;

namespace Telvedor.Configuration
{
    /// <summary>
    /// Contains the event data for the <see cref="IConfigurationChangedEventArgs"/>.
    /// </summary>
    public class ConfigurationChangedEventArgs : IConfigurationChangedEventArgs
    {
        /// <summary>
        /// Gets the changed configuration.
        /// </summary>
        public IConfigurationObject ChangedConfiguration { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationChangedEventArgs" /> class.
        /// </summary>
        /// <param name="changedConfiguration">The changed configuration.</param>
        public ConfigurationChangedEventArgs(IConfigurationObject changedConfiguration)
        {
            // The reference is stored as given; null is not rejected, so handlers receive whatever
            // the raising source passed, including null.
            this.ChangedConfiguration = changedConfiguration;
        }
    }
}
