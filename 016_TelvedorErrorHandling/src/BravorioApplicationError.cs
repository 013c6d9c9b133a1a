/*
 * Carries one application error: its code, a new Id, exception, description text and objects, time
 * (defaulting to creation) and sender.
 */
namespace Telvedor.ErrorHandling
{
    using Newtonsoft.Json;
    using System;

    public class BravorioApplicationError
    {
        public BravorioErrorCode BravorioErrorCode { get; set; }
        /// <summary>
        /// Newtonsoft.Json skips the exception when serializing, so the JSON keeps only the
        /// remaining fields.
        /// </summary>
        [JsonIgnore]
        public Exception Exception { get; set; }

        public Guid Id { get; } = Guid.NewGuid();
        public string CustomDescription { get; set; } = string.Empty;

        public object[] DescriptionObjects { get; set; } = new object[0];

        public DateTimeOffset ErrorTime { get; set; } = DateTimeOffset.Now;
        public string Sender { get; set; } = string.Empty;
    }
}
