namespace Telvedor.Configuration
{
    /// <summary>
    /// Provides a two dimensional matrix which maps a criteria onto a specific configuration.
    /// </summary>
    public class ConfigurationMatrix
    {
        /// <summary>
        /// Gets or sets the configurations.
        /// </summary>
        /// <value>
        /// The criteria matrix.
        /// </value>
        public int[,] Configurations { get; set; } = new int[0, 0];
    }
}
