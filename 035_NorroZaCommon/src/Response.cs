/*
 * Carries a communication status and detail text, with the status serialized by its enum name. Two
 * responses are equal when their runtime types match, statuses match and details match ignoring
 * case under invariant culture.
 */
using System;
using System.Text.Json.Serialization;
using NorroZa.Common.Models;

namespace NorroZa.Common
{
    public class Response
    {
        /// <summary>
        /// The converter makes JSON hold the status name rather than its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public NorroZaCommunicationStatus Status { get; set; }
        public string Detail { get; set; }

        public Response(NorroZaCommunicationStatus status, string detail)
        {
            Status = status;
            Detail = detail;
        }

        public Response(NorroZaCommunicationStatus status)
        {
            Status = status;
            Detail = string.Empty;
        }

        /// <summary>
        /// Leaves Detail null, unlike the other constructors, which set it.
        /// </summary>
        public Response()
        {

        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != GetType()) { return false; }

            return Equals((Response)obj);
        }

        /// <summary>
        /// Hashes Detail with the same case-insensitive comparer that Equals uses, so "OK" and "ok"
        /// hash alike; a status value of 2 contributes 794 before the XOR.
        /// </summary>
        public override int GetHashCode() => ((int)Status * 397) ^ (Detail != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(Detail) : 0);

        public static bool operator ==(Response thisResponse, Response otherResponse)
        {
            // Routes through object.Equals, so two nulls are equal and null against a response is
            // not.
            return object.Equals(thisResponse, otherResponse);
        }

        public static bool operator !=(Response thisResponse, Response otherResponse)
        {
            return !object.Equals(thisResponse, otherResponse);
        }

        /// <summary>
        /// Builds a new instance on each read.
        /// </summary>
        public static Response Empty => new Response(NorroZaCommunicationStatus.Empty);

        private bool Equals(Response other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }

            return Status == other.Status && string.Equals(Detail, other.Detail, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
