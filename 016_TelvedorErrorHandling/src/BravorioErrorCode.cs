namespace Telvedor.ErrorHandling
{

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;

    /// <summary>
    /// Marked for binary serialization as well as JSON, so renaming fields may break stored data.
    /// </summary>
    [Serializable]
    public class BravorioErrorCode
    {
        /// <summary>
        /// Gets or sets the error identifier.
        /// </summary>
        /// <value>
        /// The error identifier.
        /// </value>
        public int Id { get; set; }

        public string ErrorDescription { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the severity.
        /// </summary>
        /// <value>
        /// The severity.
        /// </value>
        [JsonConverter(typeof(StringEnumConverter))]
        public SeverityEnum Severity { get; set; } = SeverityEnum.Error;
        /// <summary>
        /// Gets or sets a value indicating whether [require internet].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [require internet]; otherwise, <c>false</c>.
        /// </value>
        public bool RequireInternet { get; set; }

        /// <summary>
        /// Enum of error severities.
        /// </summary>
        public enum SeverityEnum
        {
            /// <summary>
            /// Numbering starts at 1, so the default value 0 matches no named severity.
            /// </summary>
            Warning = 1,
            Error = 2,
            Fatal = 3
        }

    }
}
