namespace Telvedor.Configuration.ConfigSource
{
    /// <summary>
    /// Represents a generic configuration object
    /// </summary>
    public interface IConfigurationObject
    {
        /// <summary>
        /// Checks wether the current configuration differs from the new one.
        /// </summary>
        /// <param name="newConfiguration">The new configuration.</param>
        /// <returns>True if changes are detected, false if not.</returns>
        bool ChangesConfiguration(IConfigurationObject newConfiguration);
    }
}
