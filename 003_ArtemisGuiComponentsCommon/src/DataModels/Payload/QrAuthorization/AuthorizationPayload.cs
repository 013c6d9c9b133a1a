/*
 * Holds the result of a QR login: user email, subject, issuer, tokens and two Unix-second time
 * strings. The raw strings travel in JSON, and the public accessors turn them into readable times.
 */
using System;
using Newtonsoft.Json;

namespace Artemis.GuiComponents.Common.DataModels.Payload.QrAuthorization
{
    public class AuthorizationPayload
    {
        public string UserEmail { get; set; } = string.Empty;
        public string Subject { get; set; } = string.Empty;
        public string Issuer { get; set; } = string.Empty;
        public string AccessToken { get; set; } = string.Empty;
        public string RefreshToken { get; set; } = string.Empty;

        /// <summary>
        /// The getter parses the stored Unix seconds and formats them as a long time string in the
        /// current culture, with UTC as the clock; "3600" reads as 01:00:00. Reading it before a
        /// number is stored throws FormatException.
        /// </summary>
        [JsonIgnore]
        public string TimeIssued
        {
            get => DateTimeOffset.FromUnixTimeSeconds(long.Parse(this._dateIssued)).DateTime.ToLongTimeString();
            set => this._dateIssued = value;
        }

        /// <summary>
        /// A private property named "TimeIssued" in JSON, so the wire carries the raw seconds
        /// string while the formatted public property is ignored.
        /// </summary>
        [JsonProperty("TimeIssued")]
        private string TimeIssuedRaw
        {
            get => this._dateIssued;
            set => this._dateIssued = value;
        }

        [JsonIgnore]
        public string ExpiringTime
        {
            get => DateTimeOffset.FromUnixTimeSeconds(long.Parse(this._expiringDate)).DateTime.ToLongTimeString();
            set => this._expiringDate = value;
        }

        [JsonProperty("ExpiringTime")]
        private string ExpiringTimeRaw
        {
            get => this._expiringDate;
            set => this._expiringDate = value;
        }

        /// <summary>
        /// Numeric forms of the same raw strings, useful for comparing times; they have the same
        /// parse precondition.
        /// </summary>
        public long DateIssuedTimeStamp => long.Parse(this._dateIssued);
        public long ExpiringDateTimeStamp => long.Parse(this._expiringDate);

        [JsonIgnore] private string _dateIssued = string.Empty;
        [JsonIgnore] private string _expiringDate = string.Empty;
    }
}
