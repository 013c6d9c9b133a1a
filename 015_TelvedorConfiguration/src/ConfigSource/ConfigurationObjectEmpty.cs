namespace Telvedor.Configuration.ConfigSource
{
    /// <summary>
    /// Represents an empty configuration object.
    /// </summary>
    public class ConfigurationObjectEmpty : IConfigurationObject
    {
        /// <summary>
        /// Checks wether the current configuration differs from the new one.
        /// </summary>
        /// <param name="newConfiguration">The new configuration.</param>
        /// <returns>True if changes are detected, false if not.</returns>
        public bool ChangesConfiguration(IConfigurationObject newConfiguration)
        {
            // Always false, so swapping in another configuration is never seen as a change.
            return false;
        }
    }
}
