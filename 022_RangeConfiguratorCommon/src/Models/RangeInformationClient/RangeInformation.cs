namespace RangeConfigurator.Common.Models.RangeInformationClient
{
    /// <summary>
    /// All fields are free strings, and nothing here checks the formats named in the comments
    /// below.
    /// </summary>
    public class RangeInformation
    {
        /// <summary>
        /// Identified by ITU-T country code
        /// </summary>
        public string CountryCode { get; set; }
        public string Location { get; set; }
        public string VenueName { get; set; }
        public string RangeName { get; set; }
        /// <summary>
        /// Identified by ISO 8601 UTC offset
        /// </summary>
        public string Timezone { get; set; }
        /// <summary>
        /// Identified by ISO 639-1 Code Tables
        /// </summary>
        public string RangeLanguage { get; set; }
    }
}
