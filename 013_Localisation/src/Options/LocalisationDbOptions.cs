namespace Localisation.Options
{
    /// <summary>
    /// Options to configure Lokalisierung
    /// </summary>
    public class LocalisationDbOptions
    {
        /// <summary>
        /// Primary database: read first and the only one that receives placeholders and saved
        /// values.
        /// </summary>
        public string DbConnectionString1 { get; set; }
        /// <summary>
        /// Secondary database: read-only, consulted only for entries absent from the first.
        /// </summary>
        public string DbConnectionString2 { get; set; }
    }
}
