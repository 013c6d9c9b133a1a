namespace Telvedor.Configuration
{
    /// <summary>
    /// Represents configuration changed event data.
    /// </summary>
    public interface IConfigurationChangedEventArgs
    {
        /// <summary>
        /// Gets the changed configuration.
        /// </summary>
        ConfigSource.IConfigurationObject ChangedConfiguration { get; }
    }
}
